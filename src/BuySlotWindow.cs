/*
 * Remembers which slot a purchase window was opened for and buys that slot on confirm, then hides
 * the window; with no slot, confirming does nothing.
 */
using UnityEngine;

public class BuySlotWindow : MonoBehaviour
{
	[SerializeField]
	private GameObject _canvas;

	BirdSlot _slot;

	public void ShowWindow (BirdSlot slot)
	{
		_slot = slot;
		_canvas.SetActive(true);
	}

	public void HideWindow ()
	{
		_slot = null;
		_canvas.SetActive(false);
	}

	public void BuySlot ()
	{
		if (_slot == null)
			return;
		_slot.BuySlot();

		HideWindow();
	}

	
}

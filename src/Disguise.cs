using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Disguise : MonoBehaviour {

	[SerializeField]
	private SpriteRenderer ren; 

	public Sprite[] shades;
	
	long lastS = 0;
	float timeTmpAnihilate;
	readonly float timeHoldAnihilate = 0.38f;

	/// <summary>
	/// The player counts as disguised while any shades sprite is shown.
	/// </summary>
	public bool Disguised()
	{
		if(ren.sprite != null)
			return true;
		return false;
	}

	void Start()
	{
		ren.sprite = null;
		timeTmpAnihilate = timeHoldAnihilate;
		disableDisguise();
	}
	
	void Update () {
		// Outside a level, the shades are always removed.
		if(StateManager.state != StateManager.States.Play)
		{
			disableDisguise();
			return;
		}
		// Shades appear at exactly 100, 250, 380 or 500 points. Every frame at that score starts
		// the 10 s hide timer again, so they vanish 10 s after the last such frame.
		if(GameService.scoreCurrent == 100)
		{
			setShades(0);
		}
		else if(GameService.scoreCurrent == 250)
		{
			setShades(1);
		}
		else if(GameService.scoreCurrent == 380)
		{
			setShades(2);
		}
		else if(GameService.scoreCurrent == 500)
		{
			setShades(3);
		}
	}
	
	void setShades(int id)
	{
		ren.sprite = shades[id];
		
		StopAllCoroutines();
		StartCoroutine(WaitAndHide());
	}
	
	void disableDisguise()
	{
		if( ren.sprite != null) ren.sprite = null;
	}
	
	private IEnumerator WaitAndHide()
	{
		yield return new WaitForSeconds(10f);
		disableDisguise();
		yield return null;
	}
}

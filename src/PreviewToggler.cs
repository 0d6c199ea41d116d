/*
 * Opens and closes a panel by activating or deactivating its GameObject.
 */
using UnityEngine;

public class PreviewToggler : MonoBehaviour
{
    public bool IsWindowOpen() 
    {
        // This is false while any parent is inactive, even if this object itself is active.
        return gameObject.activeInHierarchy;
	}

	public virtual void ShowInfoPanel()
	{
		gameObject.SetActive (true);
	}

	public virtual void ClosePanel()
	{
		gameObject.SetActive (false);
	}

}

/*
 * Shows a character preview panel with the character's name, putting the name in either the friend
 * label or the alien label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterPreviewerToggler : PreviewToggler {

    public Image imgToChange;
    public string txtName;
    public Text txtNameFriendToChange;
    public Text txtNameAlienToChange;
    public Text txtDescToChange;
	
	public void ShowInfoPanel (bool friend){
		// Both labels get the same name, so the next two lines only decide which label is visible.
		txtNameFriendToChange.text = txtNameAlienToChange.text = txtName;
		txtNameAlienToChange.enabled = !friend;
		txtNameFriendToChange.enabled = friend;
		gameObject.SetActive(true);
	}

}

/*
 * Fills a shared character preview panel from this button's name, description and Image sprite.
 * Pressing the character already shown toggles the panel instead. txtName records which character
 * is currently loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreviewButton : MonoBehaviour 
{
    public CharacterPreviewerToggler previewToggler;
    public string characterName;

	[TextArea()]
    public string characterDescription;


    public void setCurrentPreview (bool friend)
    {
        if (previewToggler.txtName != characterName) 
        {
            previewToggler.txtName = characterName;
            previewToggler.txtDescToChange.text = characterDescription;
            previewToggler.imgToChange.sprite = GetComponent<Image> ().sprite;
            previewToggler.ShowInfoPanel (friend);
        } 
        else
            previewToggler.gameObject.SetActive (!previewToggler.gameObject.activeSelf);

    }
}

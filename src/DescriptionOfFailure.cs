/*
 * Shows the character that ended the game together with its failure text. It takes over that
 * character's object: it enlarges it, parents it under this transform, places it above the origin
 * and moves its sprite to the UI sorting layer. While the description is visible, later calls are
 * ignored. HideDescription hides it and destroys the adopted object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DescriptionOfFailure : MonoBehaviour {

	const string goodGuyKillDesc = "Don't kill the good guys!";
	const string badGuyLeftDesc = "Don't let the aliens through!";
	public RectTransform rectTrans;
	public Vector3 position;
	public GameObject character;
	public GameObject Description;
	public Text TextDescription;
	bool visible = false;
	public GameOver gameOverScript;
	string layerName = "UI";
	int sortLayer = 6;

	// Use this for initialization
	void Start () {
		position =  Camera.main.ScreenToWorldPoint(rectTrans.position) + new Vector3(0f, 0f, 2f);	
		HideDescription();
	}

	public void SetCharacterAndShowDescription(CharacterControl _characterScript)
	{
		if(visible)
			return;
		
		// The text comes from the Character record set in setupCharacter, not from
		// CharacterControl's own field.
		TextDescription.text = _characterScript.character.gameOverDescription;
		
		character = _characterScript.gameObject;
		character.transform.localScale *= 1.4f;
		// The world position is kept while parenting, and the next line then places the object at
		// world (0, 1.5, 0).
		character.transform.SetParent(transform, true);
		_characterScript.gameObject.transform.position = Vector3.zero + Vector3.up * 1.5f;
		SpriteRenderer spriteRen = character.GetComponent<SpriteRenderer>();
		spriteRen.sortingLayerName = layerName;
		spriteRen.sortingOrder = sortLayer;
		ShowDescription();
	}

	public void HideDescription()
	{
		Description.SetActive(false);
		if(character != null)
			character.SetActive(false);
		visible = false;
		// Hiding always destroys the adopted character, so each game over needs a fresh one.
		CleanDescription();
	}

	public void ShowDescription()
	{
		if(character == null) return;
		Description.SetActive(true);
		character.SetActive(true);
		visible = true;
	}

	public void CleanDescription()
	{
		Destroy(character);
	}
}

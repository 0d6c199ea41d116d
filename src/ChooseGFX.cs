/*
 * Sets a UI Image to either the current level's graphic or the bird's current sprite. With birdGFX
 * set, it copies the bird sprite every frame while the game-over popup is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseGFX : MonoBehaviour {

	public Image sprite;
	public Sprite[] gfx;
	public bool birdGFX = false;
	
	// Update is called once per frame
	void Update () {
		if(!birdGFX) return;
		
		if(StateManager.menu == StateManager.Menus.Popup && StateManager.state == StateManager.States.GameOver)
		{
			refreshBird();
		}
	}

	public void refreshLevel()
	{
		// gfx needs one sprite for every level index.
		sprite.sprite = gfx[StateManager.level];
	}

	public void refreshBird()
	{
		sprite.sprite = StaticVariables.instance.birdControl.spriteRenderer.sprite;
	}
}

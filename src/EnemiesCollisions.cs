using UnityEngine;

/// <summary>
/// Sits under a character, where CalculateSpeedOnCollision finds it. It keeps its box collider
/// enabled only while the character is not idle. Alert-bar triggers raise a warning for healthy
/// enemies, and any other trigger is ignored from then on.
/// </summary>
public class EnemiesCollisions : MonoBehaviour {

	public BoxCollider2D box2d;
	public CharacterControl characterControl;

	void Update()
	{
		if(characterControl.isIdle() && box2d.enabled)
		{
			box2d.enabled = false;
			return;
		}
		else if(!characterControl.isIdle() && !box2d.enabled)
		{
			box2d.enabled = true;
			return;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "ShowAlertBar") // so warning still shows
		{
			// HP above 1 skips enemies that are already dying.
			if(!characterControl.isFriend && characterControl.HP > 1)
			{
				StaticVariables.instance.Warning.ShowAlert(characterControl);
			}
		}
		else
			Physics2D.IgnoreCollision(box2d, col);
	}
	
	// Update is called once per frame
	void LateUpdate () {

	}
}

/*
 * Spins a preview object around its Y axis and switches its Animator between named states by
 * integer type code.
 */
using UnityEngine;

public class Previewer : MonoBehaviour {
	
	public SpriteRenderer ren;
	public Animator anim;
	
	void Start () {
		
	}
	
	void Update () {
		// Rotation runs at 60 degrees per second around the (0, 0.5, 0) axis.
		transform.Rotate(new Vector3(0,0.5f,0), 60 * Time.deltaTime);
		
		if(Input.GetMouseButtonDown(0))
		{
		}
	}
	
	public void loadAnimation(int charType)
	{
		// Each known code crossfades instantly to its state, and any other code leaves the current
		// animation playing.
		if(charType == 101)
			anim.CrossFade("parachuter", 0);
		else if(charType == 1)
			anim.CrossFade("policeman", 0);
		else if(charType == 2)
			anim.CrossFade("fireman", 0);
		else if(charType == -101)
			anim.CrossFade("ufoViolet", 0);
		else if(charType == -1)
			anim.CrossFade("alienGreen", 0);
		else if(charType == -2)
			anim.CrossFade("alienViolet", 0);		
	}
	
	public void stopAnimation()
	{
		anim.CrossFade("Empty", 0);
	}
}

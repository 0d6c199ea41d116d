/*
 * Draws a texture in a fixed 100×100 screen rectangle at (640, 0), after rotating the GUI matrix
 * around the pivot (0, 0.5).
 */
using UnityEngine;

public class PreviewerGUI : MonoBehaviour {
	
	public Texture2D sprite;
	
	void OnGUI () 
	{
		// The angle is this frame's 60 · deltaTime, not a running total.
		GUIUtility.RotateAroundPivot(60 * Time.deltaTime,new Vector2(0,0.5f));
		GUI.DrawTexture(new Rect(640,0,100,100),sprite);
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		GUIUtility.RotateAroundPivot(60 * Time.deltaTime,new Vector2(0,0.5f));
	}
}

using UnityEngine;

public class DebugHelper : MonoBehaviour {

	public int line;

	// Use this for initialization
	void Start () {
		
	}

	void OnGUI()
	{
		// Each instance prints its position on its own 20-pixel row, chosen by line.
		GUI.Label(new Rect(0, 20 * line, 400, 20), name + " | X: " + transform.position.x + " Y: " + transform.position.y);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

/// <summary>
/// Empty behaviour that adds nothing beyond the component itself.
/// </summary>
public class testChangeAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

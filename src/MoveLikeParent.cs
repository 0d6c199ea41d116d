using UnityEngine;

/// <summary>
/// Resets the local position captured at Start every frame, keeping the object fixed relative to
/// its parent.
/// </summary>
public class MoveLikeParent : MonoBehaviour {
    Vector3 orgPosition;
	// Use this for initialization
	void Start () {
        orgPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
        transform.localPosition = orgPosition;
	}
}

/*
 * Shows a fading mark where the player clicks outside Play. A click not over UI moves the object
 * to the click's world point at z 0, turns it a further random 0 to 59 degrees, and restarts a
 * timer whose ratio to messShowTime sets the material alpha.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MessClicker : MonoBehaviour {
    
    public float messShowTime = 5.0f;
    public float currMessShowTime;
	// Use this for initialization
	void Start () {
        currMessShowTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (EventSystem.current.IsPointerOverGameObject())
            return;

        // Decay is 0.1 per frame rather than per second, so at the default 5.0 the mark fades over
        // 50 frames.
        currMessShowTime = Mathf.Max(0.0f, currMessShowTime - 0.1f);
        if (Input.GetMouseButtonDown(0) && StateManager.state != StateManager.States.Play) 
        {
            currMessShowTime = messShowTime;
            transform.Rotate(0f, 0, Random.Range(0, 60));
            transform.position = Input.mousePosition;
            Vector3 objectPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            objectPos.z = 0;
            transform.position = objectPos;
            Debug.Log("X: " + objectPos.x + " Y: " + objectPos.y);
        }
        Color col = gameObject.GetComponent<Renderer>().material.color;
        col.a = currMessShowTime / messShowTime;
        gameObject.GetComponent<Renderer>().material.color = col;
    }
}

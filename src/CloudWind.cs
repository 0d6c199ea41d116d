using UnityEngine;

public class CloudWind : MonoBehaviour {

	Wind wind;
	Animator anim;

	void Awake()
	{
		wind = GameObject.Find("wind").GetComponent<Wind>();
	}

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {
		// The animator is frozen every frame, so the clouds never animate. Awake needs an object
		// named "wind".
		anim.speed = 0;
	}
}

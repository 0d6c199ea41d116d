/*
 * Each frame it eases this object toward a target Transform plus offset, using iTween's MoveUpdate
 * with a time of 1. With no target, it stays still.
 */
using UnityEngine;

public class SmoothFollowObject : MonoBehaviour {

	public Transform transformToFollow;
	public Vector3 offset;

	void Start () 
	{
		
	}

	public void SetNewTransform(Transform newTransform)
	{
		// SetNewTransform lets the followed target change at runtime, and null stops the
		// following.
		transformToFollow = newTransform;
	}

	void Update () 
	{
		if (transformToFollow != null) 
		{
			iTween.MoveUpdate(gameObject, transformToFollow.position + offset, 1);
		}
	}
}

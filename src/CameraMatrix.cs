/*
 * Fits the camera viewport to widthAspect:heightAspect with bars on the screen's spare sides, and
 * turns the camera every frame.
 */
using UnityEngine;

public class CameraMatrix : MonoBehaviour {

	public float widthAspect;
	public float heightAspect;
	public Texture tx;

    void Start()
    {
        float desiredRatio = widthAspect / heightAspect;
        float currentRatio = (float)Screen.width / Screen.height;
        // For example, a 16:9 target on a 4:3 screen gives 0.75, so the view fills 75% of the
        // height and is centred at y 0.125.
        float scaleheight = currentRatio / desiredRatio;
        Camera camera = GetComponent<Camera>();
        if (scaleheight < 1)
        {
            Rect rect = camera.rect;

            rect.width = 1;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1 - scaleheight) / 2;

            camera.rect = rect;
        }
        else
        {
            // For example, a 2:1 screen gives scaleheight 1.125, so the view is about 0.889 wide
            // and starts at x of about 0.056.
            float scalewidth = 1 / scaleheight;
            Rect rect = camera.rect;
            rect.width = scalewidth;
            rect.height = 1;
            rect.x = (1 - scalewidth) / 2;
            rect.y = 0;
            camera.rect = rect;
        }

    }

	void Update()
	{
		// Points the camera's forward axis straight up in world space, using its position vector
		// as the up hint.
		transform.LookAt (transform.position + new Vector3 (0, 1, 0), transform.position);
	}
}

/*
 * Sets Application.targetFrameRate from a static value on Awake and in SetFPSLimit.
 */
using UnityEngine;
public class FrameLimiter : MonoBehaviour 
{	
    public static int frames = -1;
	void Awake () 
	{
		Application.targetFrameRate = frames;
	}

    public static void SetFPSLimit (int fps)
    {
        frames = fps;
        Application.targetFrameRate = frames;
    }
}

/*
 * Activates or deactivates its GameObject at start, using the iOS flag on iPhone players and
 * OtherPlatforms everywhere else.
 */
using UnityEngine;

public class PlatformEnabler : MonoBehaviour
{
    public bool iOS;
    public bool OtherPlatforms;

    void Start ()
    {
        switch (Application.platform) 
        {
            case RuntimePlatform.IPhonePlayer:

                gameObject.SetActive (iOS);

                break;

            default:

                gameObject.SetActive (OtherPlatforms);

                break;
        }
    }


}

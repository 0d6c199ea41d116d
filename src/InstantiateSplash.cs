/*
 * One component does two jobs. With a Splash prefab assigned, it spawns a splash wherever the
 * player clicks or starts a touch and plays a click sound. As a spawned splash, with no prefab of
 * its own, it removes itself after three seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InstantiateSplash : MonoBehaviour {
    
    public Canvas mainCanvas; 
    public GameObject Splash;

    void Start()
    {
        // A null prefab means this object is itself a spawned splash, so it only waits and
        // destroys itself.
        if (Splash == null) {
            StartCoroutine(WaitForAnim());
        }
    }

    void Update()
    {
        if (Splash == null)
        {
            return;
        }
        // No splashes are spawned while the game-over state and the main menu are both active.
        if (StateManager.state == StateManager.States.GameOver && StateManager.menu == StateManager.Menus.Main) {
            return;
        }
        // Mouse input takes priority; a touch spawns a splash as it begins, only when no mouse
        // press was registered this frame.
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 pos = Input.mousePosition;
            
            GameObject nextSplash = Instantiate(Splash);
            // The mouse splash becomes a child of the main canvas without keeping its world
            // position. The next line then places it at the screen-space mouse position.
            nextSplash.transform.SetParent(mainCanvas.transform, false);
            nextSplash.GetComponent<RectTransform>().position = pos;
            // The sound depends on whether the currently selected UI object has a Button
            // component.
            if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.GetComponent<Button>() != null)
            {
                MasterAudio.PlaySound("button");
            }
            else
            {
                MasterAudio.PlaySound("notButton");
            }

        }
        else if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
        {
            Vector2 touchPos = Input.touches[0].position;
            Vector3 pos = Camera.main.ScreenToWorldPoint((Vector3)touchPos);
            // The touch splash is converted into world space, has no parent and gets a random
            // rotation of 0 to 359 degrees.
            Instantiate(Splash, pos, Quaternion.Euler(0, 0, Random.Range(0, 360)));
        }
    }

    IEnumerator WaitForAnim() {
        yield return new WaitForSeconds(3.0f);
        Destroy(gameObject);
    }
}

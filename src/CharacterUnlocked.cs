/*
 * Marks a character or bird as newly unlocked by showing an asterisk and a main-screen notice, and
 * keeps the one it was given. HideNew later hides both markers and clears that object's change
 * flag.
 */
using UnityEngine;

public class CharacterUnlocked : MonoBehaviour {

    public GameObject asterisk;
    public GameObject infoOnMainScreen;

    private Character character = null;
    private Bird bird = null;

    public void ShowNew(Character _character) {
        asterisk.SetActive(true);
        infoOnMainScreen.SetActive(true);
        this.character = _character;
    }

    /// <summary>
    /// Unlike the character overload, this one allows the asterisk to be unassigned.
    /// </summary>
    public void ShowNew(Bird _bird) {
        if (asterisk) {
            asterisk.SetActive(true);
        }
        infoOnMainScreen.SetActive(true);
        this.bird = _bird;
    }

    public void HideNew() {
        if (asterisk) {
            asterisk.SetActive(false);
        }
        infoOnMainScreen.SetActive(false);
        // Both references can be set if both overloads were called, and HideNew then clears the
        // flag on each of them.
        if (character != null) {
            character.availabilityChanged = false;
        }
        if (bird != null) {
            bird.availabilityChanged = false;
        }
    }
}

/*
 * Keeps the object it is attached to alive across scene loads.
 */
using UnityEngine;

public class DontDestroyOnLand : MonoBehaviour {

void Awake() {

	DontDestroyOnLoad(gameObject);
}
}

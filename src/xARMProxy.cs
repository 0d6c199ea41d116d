/*
 * Empty component that runs in edit mode as well as play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class xARMProxy : MonoBehaviour {
}

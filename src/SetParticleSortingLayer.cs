/*
 * Applies the configured sorting layer once at Start, to ren when set, otherwise to this object's
 * particle system renderer.
 */
using UnityEngine;

public class SetParticleSortingLayer : MonoBehaviour {

	public string sortingLayerName;
	public Renderer ren;

	void Start () {

		if( ren == null ) {
			GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		}
		else {
			ren.sortingLayerName = sortingLayerName;
		}
	}
}

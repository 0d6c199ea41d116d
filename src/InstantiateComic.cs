/*
 * Creates the comic prefab on a first run ("firstRun" is 0 or missing) or on request, and starts
 * it from slide 0.
 */
using UnityEngine;

public class InstantiateComic : MonoBehaviour {

    public GameObject comic;

	void Start () {
        int firstRun = PlayerPrefs.GetInt("firstRun", 0);
        if (firstRun == 0) {
            ShowComic();
        }
    }
	
	public void ShowComic() {
        GameObject inst = Instantiate(comic);
        Comic thisComic = inst.GetComponent<Comic>();
        // The prefab must carry a Comic component.
        thisComic.ShowCanvas();
    }
}

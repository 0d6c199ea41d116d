/*
 * Pushes this object's Rigidbody2D sideways with a changing wind and can draw the wind as a bar
 * growing left or right from its center. ChangeWind and ChangeWind2 each swap the applied wind by
 * taking the old force out of the velocity and adding the new one, then start a fresh copy of
 * themselves after a delay, so a started coroutine keeps looping.
 */
using UnityEngine;
using System.Collections;

public class Wind : MonoBehaviour
{
    public float windAplifier = 3;
    public float windForce;
    private float oldWindForce, newWindForce;

    public float secsToChangeWindMin = 3;
    public float secsToChangeWindMax = 5.5f;
    public float secsWindApplyMin = 1.7f;
    public float secsWindApplyMax = 2.7f;

    private float secsWindApply = 1;
    private float secsWind = 1;

    public Texture2D emptyTex;
    public Texture2D fullTex;
    public bool windBar;
    public bool onlyStrong;
    public Vector2 pos = new Vector2(0.67f, 0.02f);
    public Vector2 size = new Vector2(64, 16);
    public Color barColor = new Color(119 / 255f, 156 / 255f, 205 / 255f);

    /// <summary>
    /// Wind scaled by windAplifier, for example -0.5 times 3 gives -1.5 after Awake.
    /// </summary>
    public float windPower
    {
        get
        {
            return (windForce * windAplifier);
        }
    }

    public float windPowerNormalized
    {
        get
        {
            return (windForce);
        }
    }

    public float windForceMin = -1;
    public float windForceMax = 1;

    IEnumerator ChangeWind2()
    {
        secsWind = 0;
        oldWindForce = newWindForce;
        newWindForce = Random.Range(-1.0f, -0.5f);
        newWindForce = (Mathf.Abs(newWindForce) < 0.5f && onlyStrong) ? newWindForce * 2 : newWindForce;
        newWindForce = -0.7f;

        secsWindApply = 0.5f;
        GetComponent<Rigidbody2D>().velocity += new Vector2(-oldWindForce, 0);
        GetComponent<Rigidbody2D>().velocity += new Vector2(newWindForce, 0);

        yield return new WaitForSeconds(5);
        StartCoroutine(ChangeWind2());
    }

    IEnumerator ChangeWind()
    {
        secsWind = 0;
        oldWindForce = newWindForce;
        newWindForce = Random.Range(windForceMin, windForceMax);
        // With onlyStrong a weak draw is doubled, so 0.3 becomes 0.6 and -0.4 becomes -0.8, while
        // values of magnitude 0.5 or more pass unchanged.
        newWindForce = (Mathf.Abs(newWindForce) < 0.5f && onlyStrong) ? newWindForce * 2 : newWindForce;
        secsWindApply = Random.Range(secsWindApplyMin, secsWindApplyMax);
        // Removing the old force before adding the new one keeps exactly one wind contribution in
        // the velocity; without it, each change would pile on top of the last.
        GetComponent<Rigidbody2D>().velocity += new Vector2(-oldWindForce, 0);
        GetComponent<Rigidbody2D>().velocity += new Vector2(newWindForce, 0);

        Debug.Log("ChangeWind = " + newWindForce + " Old wind force = " + windForce);

        // Waits 3 to 5.5 seconds by default, then runs again as a new coroutine for as long as the
        // object keeps its coroutines.
        yield return new WaitForSeconds(Random.Range(secsToChangeWindMin, secsToChangeWindMax));
        StartCoroutine(ChangeWind());
    }

    void Awake()
    {
        // Treats a -0.5 wind as already in the velocity, so the first change adds back 0.5 before
        // applying its new force.
        newWindForce = oldWindForce = windForce = -0.5f;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnGUI()
    {
        if (!windBar)
            return;

        // compute size and position from ratio
        var targetWidth = Screen.width;
        var targetHeight = Screen.height;
        float left = targetWidth * pos.x;
        float top = (targetHeight) * (pos.y);

        // start the GUI in the chosen anchor:
        GUI.BeginGroup(new Rect(left, top, size.x, size.y));

        // Draw the empty bar texture
        GUI.DrawTexture(new Rect(0, 0, size.x, size.y), emptyTex);

        // start the GUI for the filled bar group:
        GUI.BeginGroup(new Rect(0, 0, size.x, size.y));

        // Each unit of force fills half the bar width, so size.x 64 and windForce -0.5 draw 16
        // pixels to the left of center.
        int width = (int)Mathf.Abs(size.x / 2 * windForce);
        GUI.color = barColor;

        if (windForce > 0)
            GUI.DrawTexture(new Rect(size.x / 2, 0, width, size.y), fullTex);
        else
            GUI.DrawTexture(new Rect(size.x / 2 - width, 0, width, size.y), fullTex);

        // End the filled bar group
        GUI.EndGroup();

        // End first group
        GUI.EndGroup();
    }
}

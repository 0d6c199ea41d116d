// Stand-in for the iTween tweening library: each tween is a component on its object that moves, scales or turns it over game time.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens run as components: Launch adds one with its arguments, its first Update reads the start
/// values, each frame applies eased progress, and Stop or the last frame removes it from the static
/// list and destroys it.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutExpo, easeInOutExpo }
    public enum LoopType { none, pingPong }
    enum Kind { Move, Scale, MoveAdd, Rotate, Punch, Shake }

    static readonly List<iTween> running = new List<iTween>();
    static readonly System.Random shakeRandom = new System.Random(0);

    Kind kind;
    Hashtable args;
    Vector3 from, to, offset;
    float time = 1f, elapsed;
    bool started, done, backwards;
    EaseType easeType = EaseType.easeOutExpo;
    LoopType loopType = LoopType.none;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, Kind.MoveAdd, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
    public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, Kind.Punch, args); }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.Shake, Hash("amount", amount, "time", time));
    }

    /// <summary>
    /// Called every frame: eases the object a step toward the position, time being how slowly.
    /// </summary>
    public static void MoveUpdate(GameObject target, Vector3 position, float time)
    {
        Transform t = target.transform;
        t.position += (position - t.position) * (time > 0f ? Mathf.Clamp01(Time.deltaTime / time) : 1f);
    }

    /// <summary>
    /// Ends the object's tweens at once; a punch or shake puts the object back where it was.
    /// </summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in running.ToArray())
        {
            if (tween != null && tween.gameObject == target)
            {
                if (tween.kind == Kind.Punch || tween.kind == Kind.Shake)
                {
                    tween.transform.position -= tween.offset;
                }
                tween.End();
            }
        }
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        running.RemoveAll(t => t == null);
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        if (args.Contains("time")) tween.time = Number(args["time"]);
        // An easetype must be the enum here; iTween also takes the ease's name as a string, which
        // this cast rejects.
        if (args.Contains("easetype")) tween.easeType = (EaseType)args["easetype"];
        if (args.Contains("looptype")) tween.loopType = (LoopType)args["looptype"];
        running.Add(tween);
    }

    void Update()
    {
        if (done)
        {
            return;
        }
        if (!started)
        {
            Begin();
        }
        elapsed += Time.deltaTime;
        float percent = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(backwards ? 1f - percent : percent);
        if (percent < 1f)
        {
            return;
        }
        if (loopType != LoopType.none)
        {
            elapsed = 0f;
            backwards = !backwards;
            return;
        }
        End();
        if (args.Contains("oncomplete"))
        {
            // The key oncompletetarget is not read, so the message always goes to this object,
            // unlike iTween.
            gameObject.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Takes the start values; "speed" turns the distance into a time.
    /// </summary>
    void Begin()
    {
        started = true;
        switch (kind)
        {
            case Kind.Move:
                from = transform.position;
                to = ReadVector("position", from);
                break;
            case Kind.Scale:
                from = transform.localScale;
                to = ReadVector("scale", from);
                break;
            default:
                from = Vector3.zero;
                to = ReadVector("amount", Vector3.zero) * (kind == Kind.Rotate ? 360f : 1f);
                break;
        }
        if (args.Contains("speed"))
        {
            time = (to - from).magnitude / Number(args["speed"]);
        }
    }

    void Apply(float percent)
    {
        Vector3 value = from + (to - from) * Ease(percent);
        switch (kind)
        {
            case Kind.Move:
                transform.position = value;
                return;
            case Kind.Scale:
                transform.localScale = value;
                return;
            case Kind.Punch:
                value = to * (Mathf.Sin(percent * Mathf.PI * 4f) * (1f - percent));
                break;
            case Kind.Shake:
                value = new Vector3(to.x * Jitter(), to.y * Jitter(), to.z * Jitter()) * (1f - percent);
                break;
        }
        Vector3 step = value - offset;
        offset = value;
        if (kind == Kind.Rotate) transform.Rotate(step.x, step.y, step.z);
        else transform.position += step;
    }

    float Ease(float percent)
    {
        if (easeType == EaseType.linear || percent <= 0f || percent >= 1f)
        {
            return percent;
        }
        // easeInOutExpo gets the same ease-out curve as easeOutExpo here, unlike iTween.
        return 1f - Mathf.Pow(2f, -10f * percent);
    }

    void End()
    {
        done = true;
        running.Remove(this);
        Destroy(this);
    }

    Vector3 ReadVector(string key, Vector3 value)
    {
        if (args.Contains(key)) value = (Vector3)args[key];
        if (args.Contains("y")) value.y = Number(args["y"]);
        if (args.Contains("z")) value.z = Number(args["z"]);
        return value;
    }

    static float Number(object value)
    {
        return System.Convert.ToSingle(value);
    }

    static float Jitter()
    {
        return (float)shakeRandom.NextDouble() * 2f - 1f;
    }
}

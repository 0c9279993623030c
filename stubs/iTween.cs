// Stand-in for iTween: a component added to the moved object that moves it (MoveTo, MoveFrom) or
// punches its scale (PunchScale) linearly over time, run by the frame loop, and sends "oncomplete" to
// "oncompletetarget" at the end. A new tween of the same kind replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind;
    bool local;
    Vector3 from;
    Vector3 to;
    Vector3 punch;
    float time;
    float elapsed;
    string onComplete;
    GameObject onCompleteTarget;

    /// <summary>Arguments: "position" or "x"/"y"/"z", "time" or "speed", "islocal", "oncomplete", "oncompletetarget"; key case does not matter.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Move(target, args, false);
    }

    /// <summary>Starts at the given values and moves back to where the object is.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Move(target, args, true);
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
        Hashtable lower = Lower(args);
        PunchScale(target, new Vector3(Number(lower, "x", 0), Number(lower, "y", 0), Number(lower, "z", 0)), Number(lower, "time", 1));
    }

    /// <summary>Scales out by the amount and back to the scale it had.</summary>
    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        iTween tween = Add(target, "punch", new Hashtable());
        tween.from = target.transform.localScale;
        tween.punch = amount;
        tween.time = time;
    }

    public static void Stop(GameObject target)
    {
        target.components.RemoveAll(c => c is iTween);
    }

    static void Move(GameObject target, Hashtable args, bool starting)
    {
        Hashtable lower = Lower(args);
        iTween tween = Add(target, "move", lower);
        tween.local = lower["islocal"] is bool && (bool) lower["islocal"];
        Vector3 here = tween.local ? target.transform.localPosition : target.transform.position;
        Vector3 there = lower.ContainsKey("position") ? (Vector3) lower["position"] : here;
        there = new Vector3(Number(lower, "x", there.x), Number(lower, "y", there.y), Number(lower, "z", there.z));
        tween.from = starting ? there : here;
        tween.to = starting ? here : there;
        tween.time = lower.ContainsKey("speed") ? (tween.to - tween.from).magnitude / Number(lower, "speed", 1) : Number(lower, "time", 1);
        tween.Place(0);
    }

    static iTween Add(GameObject target, string kind, Hashtable args)
    {
        target.components.RemoveAll(c => c is iTween && ((iTween) c).kind == kind);
        iTween tween = (iTween) target.AddComponent(typeof(iTween));
        tween.kind = kind;
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = (args["oncompletetarget"] as GameObject) ?? target;
        return tween;
    }

    static Hashtable Lower(Hashtable args)
    {
        Hashtable lower = new Hashtable();
        foreach (DictionaryEntry entry in args)
            lower[((string) entry.Key).ToLowerInvariant()] = entry.Value;
        return lower;
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    void Place(float share)
    {
        if (kind == "punch")
            transform.localScale = from + punch * (float) Math.Sin(Math.PI * share);
        else if (local)
            transform.localPosition = from + (to - from) * share;
        else
            transform.position = from + (to - from) * share;
    }

    public void Update()
    {
        elapsed += Time.deltaTime;
        float share = time > 0 ? Math.Min(1, elapsed / time) : 1;
        Place(share);
        if (share < 1)
            return;
        gameObject.components.Remove(this);
        if (onComplete != null)
            onCompleteTarget.SendMessage(onComplete);
    }
}

// Stand-in for iTween (Bob Berkebile's tweening library): ValueTo and MoveTo tweens that run as an
// iTween component on the target, advance each frame by Time.deltaTime, interpolate linearly and call
// back by SendMessage ("onupdate" with the value, "oncomplete" at the end) on the callback target
// (the tween's own object unless "onupdatetarget"/"oncompletetarget" name another).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    bool isValue;
    float from, to;
    Vector3 startPosition, endPosition;
    Transform endTransform;
    float time;
    float runningTime;
    string onupdate, oncomplete;
    GameObject onupdatetarget, oncompletetarget;

    // args: "from", "to" (numbers), "time" (seconds, default 1), "onupdate" (+ "onupdatetarget"),
    // "oncomplete" (+ "oncompletetarget"), "easetype".
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = launch(target, args);
        tween.isValue = true;
        tween.from = Convert.ToSingle(args["from"]);
        tween.to = Convert.ToSingle(args["to"]);
    }

    // args: "position" (a Transform, whose position is read when the tween starts, or a Vector3),
    // "time", "oncomplete" (+ "oncompletetarget"), "easetype".
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = launch(target, args);
        if (args["position"] is Transform) tween.endTransform = (Transform)args["position"];
        else tween.endPosition = (Vector3)args["position"];
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Hashtable args = new Hashtable();
        args.Add("position", position);
        args.Add("time", time);
        MoveTo(target, args);
    }

    static iTween launch(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.onupdate = (string)args["onupdate"];
        tween.onupdatetarget = args.Contains("onupdatetarget") ? (GameObject)args["onupdatetarget"] : target;
        tween.oncomplete = (string)args["oncomplete"];
        tween.oncompletetarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
        return tween;
    }

    void Start()
    {
        startPosition = transform.position;
        if (endTransform != null) endPosition = endTransform.position;
    }

    void Update()
    {
        runningTime += Time.deltaTime;
        // A zero time snaps to the end on the first frame.
        float percentage = time > 0 ? Math.Min(1f, runningTime / time) : 1f;

        if (isValue)
        {
            float value = from + (to - from) * percentage;
            if (onupdate != null) onupdatetarget.SendMessage(onupdate, value);
        }
        else
        {
            transform.position = startPosition + (endPosition - startPosition) * percentage;
        }

        if (percentage >= 1f)
        {
            Destroy(this);
            if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
        }
    }
}

// Stand-in for iTween (the free tweening library for Unity): MoveTo, ScaleTo and ValueTo really tween a GameObject's
// position, local scale or a float over game time (or real time with "ignoretimescale") with an ease, and send the
// "onupdate" and "oncomplete" messages by name to the target. Each tween is an iTween component on the target, driven
// by its Update.
using System;
using System.Collections;
using UnityEngine;

/// <summary>A running tween on its target; the static methods start them.</summary>
public class iTween : MonoBehaviour
{
    /// <summary>The ease curves a tween can follow.</summary>
    public enum EaseType
    {
        easeInQuad, easeOutQuad,
        linear,
        easeOutBack
    }

    enum Kind { Move, Scale, Value }

    [NonSerialized] Kind m_kind;
    [NonSerialized] Hashtable m_args;
    [NonSerialized] Vector3 m_fromVector, m_toVector;
    [NonSerialized] float m_fromValue, m_toValue, m_duration, m_elapsed;
    [NonSerialized] EaseType m_ease;
    [NonSerialized] bool m_realTime, m_done;

    /// <summary>A table of the key/value pairs given one after the other.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves the target's world position to "position"; replaces a move already running on it.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Kind.Move);
        tween.m_fromVector = target.transform.position;
        tween.m_toVector = (Vector3)args["position"];
    }

    /// <summary>Scales the target's local scale to "scale"; replaces a scale tween already running on it.</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Kind.Scale);
        tween.m_fromVector = target.transform.localScale;
        tween.m_toVector = (Vector3)args["scale"];
    }

    /// <summary>Tweens a float from "from" to "to", handing each value to "onupdate"; value tweens run side by side.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Kind.Value);
        tween.m_fromValue = Convert.ToSingle(args["from"]);
        tween.m_toValue = Convert.ToSingle(args["to"]);
    }

    /// <summary>Adds the tween component with a copy of the arguments (callers reuse their table).</summary>
    static iTween Launch(GameObject target, Hashtable args, Kind kind)
    {
        if (kind != Kind.Value)
            foreach (iTween running in target.GetComponents<iTween>())
                if (running.m_kind == kind && !running.m_done) running.Stop();
        iTween tween = target.AddComponent<iTween>();
        tween.m_kind = kind;
        tween.m_args = new Hashtable(args);
        tween.m_duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.m_ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween.m_realTime = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        return tween;
    }

    void Stop()
    {
        m_done = true;
        Destroy(this);
    }

    void Update()
    {
        if (m_done) return;
        if (m_args == null)
        {
            // A copy made by Instantiate carries no tween.
            Stop();
            return;
        }
        m_elapsed += m_realTime ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = m_duration <= 0 ? 1f : Mathf.Clamp01(m_elapsed / m_duration);
        float k = t >= 1f ? 1f : Ease(m_ease, t);
        object value = null;
        switch (m_kind)
        {
            case Kind.Move:
                transform.position = m_fromVector + (m_toVector - m_fromVector) * k;
                break;
            case Kind.Scale:
                transform.localScale = m_fromVector + (m_toVector - m_fromVector) * k;
                break;
            default:
                value = m_fromValue + (m_toValue - m_fromValue) * k;
                break;
        }
        GameObject target = gameObject;
        if (m_args.ContainsKey("onupdate")) target.SendMessage((string)m_args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
        if (t < 1f || m_done) return;
        Stop();
        if (m_args.ContainsKey("oncomplete") && target != null)
            target.SendMessage((string)m_args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The eased progress (0 at the start, 1 at the end) for the time fraction t.</summary>
    static float Ease(EaseType ease, float t)
    {
        const float back = 1.70158f;
        switch (ease)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return Out(t, x => x * x);
            case EaseType.easeOutBack: return Out(t, x => x * x * ((back + 1) * x - back));
            default: return t;
        }
    }

    /// <summary>The mirror of an ease-in curve.</summary>
    static float Out(float t, Func<float, float> easeIn) { return 1 - easeIn(1 - t); }
}

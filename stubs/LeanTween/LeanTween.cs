// Small replacement for the LeanTween members that the project calls (written from its callers, not LeanTween's
// code). Tweens run in the Update of one component on an object that LeanTween makes at first use.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, punch }

public class LTRect
{
    public float x, y, width, height;

    public LTRect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public Rect rect { get { return new Rect(x, y, width, height); } }
}

/// <summary>One tween: from the value at its start (after its delay) to its target; punch goes out by the target
/// and comes back.</summary>
public class LTDescr
{
    internal Func<Vector3> start;
    internal Action<Vector3> apply;
    internal Vector3 from, to;
    internal float time, delay, passed;
    internal bool started;
    LeanTweenType ease = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    internal bool Advance(float dt)
    {
        passed += dt;
        if (passed < delay) return false;
        if (!started) from = start();
        started = true;
        float t = Mathf.Min(1, (passed - delay) / time);
        if (ease == LeanTweenType.punch) apply(t < 1 ? from + to * Mathf.Sin(t * Mathf.PI) : from);
        else apply(Vector3.Lerp(from, to, t));
        return t >= 1;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(float time, Func<Vector3> start, Action<Vector3> apply, Vector3 to)
    {
        if (runner == null) runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        LTDescr d = new LTDescr { time = time, start = start, apply = apply, to = to };
        runner.tweens.Add(d);
        return d;
    }

    void Update()
    {
        tweens.RemoveAll(d => d.Advance(Time.deltaTime));
    }

    public static LTDescr scale(LTRect rect, Vector2 to, float time)
    {
        return Add(time, () => new Vector3(rect.width, rect.height, 0), v => { rect.width = v.x; rect.height = v.y; }, to);
    }

    public static LTDescr scale(GameObject obj, Vector3 to, float time)
    {
        return Add(time, () => obj.transform.localScale, v => obj.transform.localScale = v, to);
    }

    public static LTDescr rotate(GameObject obj, Vector3 to, float time)
    {
        return Add(time, () => obj.transform.localEulerAngles, v => obj.transform.localEulerAngles = v, to);
    }

    public static LTDescr move(GameObject obj, Vector3 to, float time)
    {
        return Add(time, () => obj.transform.position, v => obj.transform.position = v, to);
    }

    /// <summary>Options come in name, value pairs; "delay" waits that many seconds first.</summary>
    public static LTDescr move(GameObject obj, Vector3 to, float time, params object[] options)
    {
        LTDescr d = move(obj, to, time);
        for (int i = 0; i + 1 < options.Length; i += 2)
            if ((string)options[i] == "delay") d.delay = Convert.ToSingle(options[i + 1]);
        return d;
    }

    public static LTDescr rotateAround(GameObject obj, Vector3 axis, float degrees, float time, Hashtable options)
    {
        Quaternion begin = Quaternion.identity;
        return Add(time, () => { begin = obj.transform.localRotation; return Vector3.zero; },
            v => obj.transform.localRotation = begin * Quaternion.AngleAxis(v.x, axis), new Vector3(degrees, 0, 0));
    }
}

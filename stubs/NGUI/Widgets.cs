// Small replacement for the NGUI members that the project calls (written from its callers, not NGUI's code):
// widgets, tweens, event delegates, buttons and NGUITools.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        public int absolute;
    }

    public int depth;
    public Color color = Color.white;
    public int width = 100, height = 100;
    public AnchorPoint topAnchor = new AnchorPoint();

    public float alpha { get { return color.a; } set { color.a = value; } }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

/// <summary>Calls a method by name on its target, public or not.</summary>
[Serializable]
public class EventDelegate
{
    [SerializeField] MonoBehaviour target;
    [SerializeField] string methodName;

    public EventDelegate() { }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (target != null)
            target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        foreach (EventDelegate d in onClick.ToArray()) d.Execute();
    }
}

/// <summary>Plays while enabled; at its end it sets the end value, disables itself and runs onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;

    protected abstract void Sample(float t);

    public void ResetToBeginning()
    {
        factor = 0;
        Sample(0);
    }

    public void PlayForward() { enabled = true; }

    public void AddOnFinished(EventDelegate del) { onFinished.Add(del); }

    void Update()
    {
        factor = Mathf.Min(1, factor + Time.deltaTime / duration);
        Sample(factor);
        if (factor < 1) return;
        enabled = false;
        foreach (EventDelegate d in onFinished.ToArray()) d.Execute();
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float t) { transform.localEulerAngles = Vector3.Lerp(from, to, t); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;
    protected override void Sample(float t)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = Mathf.Lerp(from, to, t);
    }
}

public static class NGUITools
{
    /// <summary>Both ends are included.</summary>
    public static int RandomRange(int min, int max) { return UnityEngine.Random.Range(min, max + 1); }
}

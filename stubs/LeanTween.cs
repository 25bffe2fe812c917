// Stand-in for LeanTween, the tweening asset that no registry serves: each tween goes linearly
// from the current value to the target as Host runs the frames, and ends exactly on the target.
using System;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
    public Action onComplete;
    internal float elapsed, duration;
    internal Action<float> apply;

    internal void Step(float deltaTime)
    {
        elapsed += deltaTime;
        float t = Math.Min(elapsed / duration, 1f);
        apply(t);
        if (t < 1f) return;
        Host.tweens.Remove(this);
        onComplete?.Invoke();
    }
}

public static class LeanTween
{
    static LTDescr Add(float time, Action<float> apply)
    {
        var tween = new LTDescr { duration = time, apply = apply };
        Host.tweens.Add(tween);
        return tween;
    }

    public static LTDescr move(RectTransform rt, Vector3 to, float time)
    {
        Vector3 from = rt.localPosition;
        return Add(time, t => rt.localPosition = Vector3.Lerp(from, to, t));
    }

    public static LTDescr moveLocalY(GameObject go, float to, float time)
    {
        Vector3 target = go.transform.localPosition;
        target.y = to;
        return move((RectTransform)go.transform, target, time);
    }

    public static LTDescr color(RectTransform rt, Color to, float time)
    {
        var graphic = rt.GetComponent<Graphic>();
        Color from = graphic.color;
        return Add(time, t => graphic.color = Color.Lerp(from, to, t));
    }

    public static LTDescr alpha(RectTransform rt, float to, float time)
    {
        Color target = rt.GetComponent<Graphic>().color;
        target.a = to;
        return color(rt, target, time);
    }
}

using System;
using UnityEngine;

/// <summary>
/// Hands the tween's factor (and whether it finished) to a delegate.
/// </summary>
public class TweenDelegate : UITweener
{
    public Action<float, bool> onUpdate;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        onUpdate(factor, isFinished);
    }

    public static TweenDelegate Begin(GameObject go, float duration, Action<float, bool> onUpdate)
    {
        var tween = Begin<TweenDelegate>(go, duration);
        tween.onUpdate = onUpdate;
        return tween;
    }
}

/*
 * Animates a UIProgressBar's value between two numbers: Begin takes the bar's current value as the
 * start, and each tween update lerps toward the target by the eased factor.
 */
using UnityEngine;

/// <summary>
/// Tweens a progress bar's value.
/// </summary>
public class TweenSliderValue : UITweener
{
    public float from;
    public float to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        GetComponent<UIProgressBar>().value = Mathf.Lerp(from, to, factor);
    }

    public static TweenSliderValue Begin(GameObject go, float duration, float to)
    {
        var tween = Begin<TweenSliderValue>(go, duration);
        tween.from = go.GetComponent<UIProgressBar>().value;
        tween.to = to;
        return tween;
    }
}

/*
 * Tweens a UILabel's effect colour from its current value to a target; Begin captures the starting
 * colour.
 */
using UnityEngine;

/// <summary>
/// Tweens a label's effect (shadow/outline) colour.
/// </summary>
public class TweenLabelEffectColor : UITweener
{
    public Color from;
    public Color to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Looks up the UILabel on every update, so the object must keep one.
        GetComponent<UILabel>().effectColor = Color.Lerp(from, to, factor);
    }

    public static TweenLabelEffectColor Begin(GameObject go, float duration, Color to)
    {
        var tween = Begin<TweenLabelEffectColor>(go, duration);
        tween.from = go.GetComponent<UILabel>().effectColor;
        tween.to = to;
        return tween;
    }
}

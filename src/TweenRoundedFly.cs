using UnityEngine;

/// <summary>
/// Flies localPosition from "from" to "to" along an arc bent sideways.
/// </summary>
public class TweenRoundedFly : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        var way = to - from;
        transform.localPosition = Vector3.Lerp(from, to, factor) + new Vector3(-way.y, way.x, 0) * (0.3f * Mathf.Sin(factor * Mathf.PI));
    }

    public static TweenRoundedFly Begin(GameObject go, float duration, Vector3 to)
    {
        var tween = Begin<TweenRoundedFly>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = to;
        return tween;
    }
}

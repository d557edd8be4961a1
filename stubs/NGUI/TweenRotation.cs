// Replacement for NGUI's TweenRotation (NGUI UI library): tweens the local rotation between two sets of Euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float factor, bool isFinished) => transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        var t = Begin<TweenRotation>(go, duration);
        t.from = go.transform.localRotation.eulerAngles;
        t.to = rot.eulerAngles;
        return t;
    }
}

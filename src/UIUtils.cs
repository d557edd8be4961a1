using System;
using UnityEngine;

public static class UIUtils
{
    /// <summary>
    /// A copy of go (the ghost) grows to scale and fades out over time, then goes.
    /// </summary>
    public static void AnimateGhost(GameObject go, float scale = 1.5f, float time = 0.3f, Action onFinished = null, GameObject parent = null)
    {
        var ghost = NGUITools.AddChild(parent ?? go.transform.parent.gameObject, go);
        ghost.transform.localPosition = go.transform.localPosition;
        TweenScale.Begin(ghost, time, go.transform.localScale * scale);
        EventDelegate.Set(TweenAlpha.Begin(ghost, time, 0).onFinished, () =>
        {
            UnityEngine.Object.Destroy(ghost);
            if (onFinished != null)
            {
                onFinished();
            }
        });
    }

    public static void Localize(UILabel label, string key)
    {
        label.text = Localization.Get(key);
    }
}

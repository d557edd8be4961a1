// Replacement for NGUI's UITweener (NGUI UI library): base of tweens; eases a factor 0..1 over duration in Update, then runs onFinished and disables itself.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseOut, BounceIn, BounceOut }

    public Method method;
    public bool ignoreTimeScale = true;
    public float delay, duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mStartTime, mFactor;

    public float tweenFactor { get => mFactor; set => mFactor = Mathf.Clamp01(value); }

    void Update()
    {
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!mStarted) { mStarted = true; mStartTime = time + delay; }
        if (time < mStartTime) return;
        mFactor += duration > 0f ? (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration : 1f;
        if (mFactor < 1f) { Sample(mFactor, false); return; }
        mFactor = 1f;
        Sample(1f, true);
        enabled = false;
        // Callbacks may set new delegates; the ones that are not one-shot stay for the next run.
        var list = onFinished;
        onFinished = new List<EventDelegate>();
        EventDelegate.Execute(list);
        onFinished.AddRange(list);
    }

    void Sample(float v, bool isFinished)
    {
        switch (method)
        {
            case Method.EaseOut: v = Mathf.Sin(0.5f * Mathf.PI * v); break;
            case Method.BounceIn: v = Bounce(v); break;
            case Method.BounceOut: v = 1f - Bounce(1f - v); break;
        }
        OnUpdate(v, isFinished);
    }

    static float Bounce(float v)
    {
        if (v < 0.363636f) return 7.5685f * v * v;
        if (v < 0.727272f) { v -= 0.545454f; return 7.5625f * v * v + 0.75f; }
        if (v < 0.90909f) { v -= 0.818181f; return 7.5625f * v * v + 0.9375f; }
        v -= 0.9545454f;
        return 7.5625f * v * v + 0.984375f;
    }

    public void PlayForward() => enabled = true;

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = 0f;
        Sample(0f, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // Adds the tween to go or reuses the one there, restarts it from factor 0 and enables it.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        var t = go.GetComponent<T>() ?? go.AddComponent<T>();
        t.mStarted = false;
        t.mFactor = 0f;
        t.duration = duration;
        t.delay = 0f;
        t.enabled = true;
        return t;
    }
}

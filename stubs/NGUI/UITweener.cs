// Replacement for NGUI's UITweener (NGUI UI library): base of tweens; eases a factor 0..1 over duration in Update, then runs onFinished and disables itself.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

    public static UITweener current;

    public Method method;
    public bool ignoreTimeScale = true;
    public float delay, duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mStartTime, mFactor;
    int mDir = 1;

    public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!mStarted) { mStarted = true; mStartTime = time + delay; }
        if (time < mStartTime) return;
        mFactor += (duration > 0f ? delta / duration : 1000f) * mDir;
        if (duration <= 0f || (mDir > 0 ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            var before = current;
            current = this;
            // Callbacks may set new delegates; the ones that are not one-shot stay for the next run.
            var list = onFinished;
            onFinished = new List<EventDelegate>();
            EventDelegate.Execute(list);
            onFinished.AddRange(list);
            current = before;
        }
        else Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        float v = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn: v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v)); break;
            case Method.EaseOut: v = Mathf.Sin(0.5f * Mathf.PI * v); break;
            case Method.EaseInOut: v -= Mathf.Sin(v * 2f * Mathf.PI) / (2f * Mathf.PI); break;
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

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mDir = forward ? 1 : -1;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDir < 0 ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // Adds the tween to go or reuses the one there, restarts it forward from factor 0 and enables it.
    public static T Begin<T>(GameObject go, float duration, float delay = 0f) where T : UITweener
    {
        var t = go.GetComponent<T>();
        if (t == null) t = go.AddComponent<T>();
        t.mStarted = false;
        t.mFactor = 0f;
        t.mDir = 1;
        t.duration = duration;
        t.delay = delay;
        t.enabled = true;
        return t;
    }
}

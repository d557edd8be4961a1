// Replacement for NGUI's IgnoreTimeScale (NGUI UI library): a behaviour that reads real (unscaled) frame time.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
    public float realTimeDelta { get; private set; }

    // The frame's real seconds, whatever Time.timeScale is.
    protected float UpdateRealTimeDelta()
    {
        return realTimeDelta = Time.unscaledDeltaTime;
    }
}

// Replacement for NGUI's IgnoreTimeScale (NGUI UI library): a behaviour that reads real (unscaled) frame time.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
    protected float UpdateRealTimeDelta() => Time.unscaledDeltaTime;
}

// Replacement for NGUI's UIProgressBar (NGUI UI library): a bar holding its fill value (0..1).
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public float value = 1f;
}

// Replacement for NGUI's UIRect (NGUI UI library): the common base of widgets and panels, holding their alpha.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

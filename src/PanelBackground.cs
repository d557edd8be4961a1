/*
 * Declares a memberless component that also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PanelBackground : MonoBehaviour
{
}

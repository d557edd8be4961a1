using UnityEngine;

/// <summary>
/// The time left: its label's PassedTimeCountDown updates it every frame, so Sync has nothing to do.
/// </summary>
public class TimePanel : MonoBehaviour
{
    public void Sync()
    {
    }
}

using UnityEngine;

/// <summary>
/// The time left: its label's PassedTimeCountDown updates it.
/// </summary>
public class TimePanel : MonoBehaviour
{
    public void Sync()
    {
    }
}

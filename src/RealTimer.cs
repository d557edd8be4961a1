using UnityEngine;

/// <summary>
/// Ends the given seconds of real time (Time.realtimeSinceStartup) after it was made.
/// </summary>
public class RealTimer {
	float start, duration;

	public RealTimer(float seconds) { start = Time.realtimeSinceStartup; duration = seconds; }

	public float Passed() { return Time.realtimeSinceStartup - start; }

	public bool IsEnded() { return Passed() >= duration; }

	public float GetCompletePercent() { return duration > 0 ? Mathf.Clamp01(Passed() / duration) : 1f; }
}

using UnityEngine;

/// <summary>
/// Ends the given seconds of game time (Time.time) after it was made.
/// </summary>
public class Timer {
	float start, duration;

	public Timer(float seconds) { start = Time.time; duration = seconds; }

	public bool IsEnded() { return Time.time - start >= duration; }

	public float GetCompletePercent() { return duration > 0 ? Mathf.Clamp01((Time.time - start) / duration) : 1f; }
}

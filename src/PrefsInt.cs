using UnityEngine;

/// <summary>
/// An int kept in PlayerPrefs under key.
/// </summary>
public class PrefsInt {
	string key;
	int defaultValue;

	public PrefsInt(string key, int defaultValue) { this.key = key; this.defaultValue = defaultValue; }

	public static implicit operator int(PrefsInt p) { return PlayerPrefs.GetInt(p.key, p.defaultValue); }

	public override string ToString() { return ((int)this).ToString(); }
}

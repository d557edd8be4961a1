/*
 * Shared helpers: the UTC Unix epoch, two-digit zero padding (7 gives "07"), and opening a URL.
 */
using System;
using UnityEngine;

public static class Utils {
	public static readonly DateTime UnixStartTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static string Format00(int n) { return n.ToString("00"); }

	public static void OpenURL(string url) { Application.OpenURL(url); }
}

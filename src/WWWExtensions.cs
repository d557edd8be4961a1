/*
 * Extension methods that return a finished WWW's body as text or as raw bytes.
 */
using UnityEngine;

public static class WWWExtensions {
	public static string ResponseText(this WWW www) { return www.text; }

	public static byte[] ResponseBytes(this WWW www) { return www.bytes; }
}

using UnityEngine;

public static class TransformExtensions {
	/// <summary>
	/// Sets the spriteName of the UISprite on this object.
	/// </summary>
	public static void SetSpriteName(this Transform transform, string name) {
		transform.GetComponent<UISprite>().spriteName = name;
	}
}

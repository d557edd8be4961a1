/// <summary>
/// Returns the element of an array at the given index by plain indexing.
/// </summary>
public static class ArrayExtensions {
	public static T GetArrayElement<T>(this T[] array, int index) {
		return array[index];
	}
}

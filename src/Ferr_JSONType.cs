/// <summary>
/// Value types that a JSON node can hold.
/// </summary>
public enum Ferr_JSONType
{
	String,
	Number,
	Object,
	Array,
	Bool,
}

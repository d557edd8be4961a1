/// <summary>
/// An int kept as a value of its own type; converts to and from int.
/// </summary>
public struct pint {
	int value;

	public pint(int value) { this.value = value; }

	public int GetValue() { return value; }

	public static implicit operator pint(int value) { return new pint(value); }

	public static implicit operator int(pint p) { return p.value; }
}

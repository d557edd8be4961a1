/// <summary>
/// A value for the levels from..to.
/// </summary>
public class Curve {
	public int from, to;
	public float value;

	public Curve(int from, int to, float value) { this.from = from; this.to = to; this.value = value; }
}

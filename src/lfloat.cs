/// <summary>
/// A value given by per-campaign coefficients.
/// </summary>
public class lfloat {
	public float a, b;

	public lfloat(float a, float b) { this.a = a; this.b = b; }
}

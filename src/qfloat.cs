/*
 * Each constructor adds to lfloat either a third coefficient or a Curve list.
 */
using System.Collections.Generic;

public class qfloat : lfloat {
	public float c;
	public List<Curve> curves;

	public qfloat(float a, float b, float c) : base(a, b) { this.c = c; }

	public qfloat(float a, float b, List<Curve> curves) : base(a, b) { this.curves = curves; }
}

using System;
using UnityEngine;

// PolylineSpline. Curve data for a chain of straight pieces through the given points, in the form
// ArcLengthSpline.interpolate reads: the curve parameter u equals the distance along the curve.

[Serializable]
public class PolylineSpline : ArcLengthSpline
{
	private double[] _knots;
	private double[][][] _bsplineCoeffs;
	private double[][] _cubicCoeffs;
	private double _length;

	public PolylineSpline(Vector3[] points)
	{
		int pieces = points.Length - 1;
		_knots = new double[points.Length];
		_bsplineCoeffs = new double[pieces][][];
		for (int i = 0; i < pieces; i++)
		{
			Vector3 dir = points[i+1] - points[i];
			double len = dir.magnitude;
			_knots[i+1] = _knots[i] + len;
			_bsplineCoeffs[i] = new double[3][];
			// Each coordinate is a straight line in u: p + (u - knot) * unit direction.
			for (int jj = 0; jj < 3; jj++)
				_bsplineCoeffs[i][jj] = new double[] {0, 0, dir[jj]/len, points[i][jj] - _knots[i]*dir[jj]/len};
		}
		_length = _knots[pieces];
		// Distance-to-u table: u equals the distance, one entry per l_ step, covering t == length.
		_cubicCoeffs = new double[(int)(_length/l_) + 2][];
		for (int k = 0; k < _cubicCoeffs.Length; k++)
			_cubicCoeffs[k] = new double[] {0, 0, 1, k*l_};
	}

	public override String mayaName      { get{ return(GetType().Name); } }
	public override int    minKnotIx     { get{ return(0); } }
	public override int    maxKnotIx     { get{ return(_bsplineCoeffs.Length); } }
	public override double u_max         { get{ return(_length); } }
	public override double length        { get{ return(_length); } }
	public override double l_            { get{ return(1.0); } }
	public override Array  cubic_coeffs  { get{ return(_cubicCoeffs); } }
	public override Array  bspline_coeffs{ get{ return(_bsplineCoeffs); } }
	public override Array  knots         { get{ return(_knots); } }
}

using System;
using System.Collections;
using UnityEngine;

// ArcLengthSpline represents the mathematical definition of a spline, 
// and it implements several methods for its utilization.
//
[Serializable]
public class ArcLengthSpline
{
	/// <summary>
	/// Every property here returns null or zero, so interpolate() and findKnot() only work in a
	/// subclass that overrides them with real spline data.
	/// </summary>
	public virtual String dataVersion   { get{ return(null); } }
	public virtual String mayaName      { get{ return(null); } }
	public virtual int    n             { get{ return(0); } }
	public virtual int    d             { get{ return(0); } }
	public virtual int    minKnotIx     { get{ return(0); } }
	public virtual int    maxKnotIx     { get{ return(0); } }
	public virtual int    segments      { get{ return(0); } }
	public virtual double u_min         { get{ return(0); } }
	public virtual double u_max         { get{ return(0); } }
	public virtual int    m             { get{ return(0); } }
	public virtual double length        { get{ return(0); } }
	public virtual double l_            { get{ return(0); } }
	public virtual Array  pts           { get{ return(null); } }
	public virtual Array  cubic_coeffs  { get{ return(null); } }
	public virtual Array  bspline_coeffs{ get{ return(null); } }
	public virtual Array  knots         { get{ return(null); } }

	// EVALUATION METHODS:

	// polynEval(). Evaluate polynomial 'polyn' at given 'x'; returns the value
	// of 'polyn' and the value of its derivative, both evaluated at given 'x'.

	public virtual double[] polynEval(double[] polyn, double x)
	{
		double val = 0;
		double der = 0;
		var    n   = polyn.Length - 1;
		
		// Horner's rule run over all but the constant term; der picks up each coefficient times
		// its power, so for 3x^2+2x+1 at x=2 it yields val 17 and der 14.
		for(var i=0; i<n; i++)
		{
	        var c0 = polyn[i];
	        val = val * x + c0;
	        der = der * x + c0 * (n-i);
		}
		
		// The constant term is added to val only, since it adds nothing to the derivative.
		val = val * x + polyn[n];
		
        return (new double [] {val, der});
	}

	// cubicEval(). Evaluate cubic polynomial 'polyn' at given 'x'; the
	// resulting values are the polynomial and its 1st and 2nd derivatives,
	// _evaluated_ at given 'x'. Same as generic polynEval() for the case of
	// cubic polynomials, but faster.

	public static double[] cubicEval(double[] polyn, double x)
	{
		// Coefficients are highest power first, so {a,b,c,d} means a*x^3 + b*x^2 + c*x + d.
		var    a = polyn[0];
		var    b = polyn[1]; 
		var    c = polyn[2]; 
		var    d = polyn[3];

		var    c02 = 2.0f * b;
		var    c13 = 3.0f * a * x;

		var    val =   ((a*x + b)*x + c)*x + d;
		var    der =     (c13 + c02)*x + c;
		// The second derivative is 6ax + 2b, built from the two partial terms shared with der.
		var    der2 = 2.0f*c13 + c02;

        return (new double [] {val, der, der2});
	}

	// 01. intervalSearch(). Find interval [arr[index],arr[index+1]) containing
	// 'val', where 'first' <= index <= 'last'; returns -1 if no such interval
	// exists.

	public virtual int intervalSearch(double[] arr, double val, int first, int last)
	{
		// last may be at most arr.Length - 2, because the interval check reads arr[ix+1].
		if(first < 0)
			throw new Exception("start index out of bounds");
		if(last > arr.Length - 2)
			throw new Exception("end index out of bounds");

		bool haveInterval = false;
		int  ix           = -1;

		while(true)
		{
			if(haveInterval)
				return(ix);
			if(first > last)
				return(-1);

			// Binary search over half-open intervals; a val equal to arr[ix+1] belongs to the next
			// interval.
			ix = (first + last)/2;

			if(val < arr[ix])
				last = ix - 1;
			else if(val < arr[ix+1])
				haveInterval = true;
			else
				first = ix + 1;
		}
	}

	// 02. findKnot(). Find index between 'minKnotIx' and 'maxKnotIx' such that
	// 'u' lies in interval [knots[index],knots[index+1]).

	public virtual int findKnot(double u)
	{
		var  knots    = (double[])this.knots;
		var  first    = minKnotIx;
		var  last     = maxKnotIx - 1;
		var  u_max    = this.u_max;
		var  ix       = intervalSearch(knots, u, first, last);

		int returnVal;

		if(ix == -1)
		{
			// The closing knot interval is half-open, so u exactly at u_max finds no interval and
			// is mapped to the last one.
			if(u == u_max)
				returnVal = last;
			else
				throw new Exception("knot value out of limits");
		}
		else
			returnVal = ix;

		return(returnVal);
	}

	// 03. interpolate(). Evaluates the spline for parameter 't', which
	// represents distance along the spline. Method returns SpaceCurveValue of
	// the spline's world P point (position), Pdot point (1st derivative), and
	// Pdot2 point (2nd derivative). Interpolation is based on B-spline arc
	// length formulae.

	public virtual SpaceCurveValue interpolate(double t)
	{
		var    l     = l_;
		var    L     = length;
		var    d     = this.d;
		var    first = minKnotIx;
		var    pts   = this.pts;

		// t outside [0, length] is clamped, so evaluation never runs past either end.
		t             = TrainLibUtils.clampDouble(t, 0, L);
		// Arc length is cut into pieces of size l_, each with its own cubic giving u from
		// distance; t = 2.5 with l_ = 1 uses piece 2 at sect 0.5.
		var    index  = Mathf.FloorToInt((float)(t/l));
		var    sect   = t - index*l;
		var    uCubic = (double[])((IList)cubic_coeffs)[index];
		
		var    uVar   = cubicEval(uCubic, sect);
		var    u_s    = uVar[0];
		var    du_s   = uVar[1];
		var    d2u_s  = uVar[2];
		var    dp     = du_s*du_s;
		
		var    sp     = new SpaceCurveValue(Vector3.zero, Vector3.zero, Vector3.zero);

		// Rounding in the u cubic can push u a little outside the knot range, which would make
		// findKnot throw.
		u_s           = TrainLibUtils.clampDouble(u_s, this.u_min, this.u_max);

		var    ix     = findKnot(u_s) - first;

		for(var jj=0; jj < 3; jj++)
		{
			var bspline_coeffs = this.bspline_coeffs;
			var bs             = (Array)((IList)bspline_coeffs)[ix];
			var s              = ((IList)bs)[jj];

			var s_Vars  = (double[])s;
			var pt      = cubicEval(s_Vars, u_s);
			var    s_        = pt[0];
			var    ds_       = pt[1];
			var    d2s_      = pt[2];

			sp.P[jj]       = (float)(s_);
			// Chain rule: dP/dt = dP/du * du/dt.
			sp.Pdot[jj]    = (float)(ds_*du_s);
			// Second derivative by chain rule: d2P/du2 * (du/dt)^2 + dP/du * d2u/dt2.
			sp.Pdot2[jj]   = (float)(d2s_*dp + ds_*d2u_s);
		}

		return(sp);
	}

}

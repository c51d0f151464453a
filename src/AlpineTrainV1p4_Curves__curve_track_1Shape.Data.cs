using System;
using UnityEngine;

/// <summary>
/// The main circuit's curve: straight pieces through five points, 900.37 long.
/// </summary>
public partial class AlpineTrainV1p4_Curves__curve_track_1Shape
{
	[System.NonSerialized]
	private static PolylineSpline _data = new PolylineSpline(new Vector3[]{new Vector3(0, 0, 0), new Vector3(300, 0, 0), new Vector3(300, 10, 200), new Vector3(0, 10, 200), new Vector3(0, 5, 100)});
	
	public override String mayaName      { get{ return("AlpineTrainV1p4_Curves__curve_track_1Shape"); } }
	public override int    minKnotIx     { get{ return(_data.minKnotIx); } }
	public override int    maxKnotIx     { get{ return(_data.maxKnotIx); } }
	public override double u_max         { get{ return(_data.u_max); } }
	public override double length        { get{ return(_data.length); } }
	public override double l_            { get{ return(_data.l_); } }
	public override Array  cubic_coeffs  { get{ return(_data.cubic_coeffs); } }
	public override Array  bspline_coeffs{ get{ return(_data.bspline_coeffs); } }
	public override Array  knots         { get{ return(_data.knots); } }
}

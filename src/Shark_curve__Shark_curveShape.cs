/*
 * A closed 75-square at height -6, run along x first, 300 long in all.
 */
using UnityEngine;

[System.Serializable]
public class Shark_curve__Shark_curveShape : PolylineSpline
{
	public Shark_curve__Shark_curveShape() : base(new Vector3[]{new Vector3(0, -6, 0), new Vector3(75, -6, 0), new Vector3(75, -6, 75), new Vector3(0, -6, 75), new Vector3(0, -6, 0)}) { }
}

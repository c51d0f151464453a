/*
 * A closed 75-square at height -8, run along z first, 300 long in all.
 */
using UnityEngine;

[System.Serializable]
public class Shark_curve_B__Shark_curve_BShape : PolylineSpline
{
	public Shark_curve_B__Shark_curve_BShape() : base(new Vector3[]{new Vector3(0, -8, 0), new Vector3(0, -8, 75), new Vector3(75, -8, 75), new Vector3(75, -8, 0), new Vector3(0, -8, 0)}) { }
}

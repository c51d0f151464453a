/*
 * A closed 30-by-30 square at height -4, four straight pieces, 120 long in all.
 */
using UnityEngine;

[System.Serializable]
public class Manta_curve__Manta_curveShape : PolylineSpline
{
	public Manta_curve__Manta_curveShape() : base(new Vector3[]{new Vector3(0, -4, 0), new Vector3(30, -4, 0), new Vector3(30, -4, 30), new Vector3(0, -4, 30), new Vector3(0, -4, 0)}) { }
}

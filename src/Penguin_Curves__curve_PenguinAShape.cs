/*
 * A closed 60-by-52 rectangle at height 0 from the origin, 224 long in all.
 */
using UnityEngine;

[System.Serializable]
public class Penguin_Curves__curve_PenguinAShape : PolylineSpline
{
	public Penguin_Curves__curve_PenguinAShape() : base(new Vector3[]{new Vector3(0, 0, 0), new Vector3(60, 0, 0), new Vector3(60, 0, 52), new Vector3(0, 0, 52), new Vector3(0, 0, 0)}) { }
}

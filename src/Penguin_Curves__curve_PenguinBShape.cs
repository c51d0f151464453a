/*
 * A closed 52-by-60 rectangle at height 0 starting at z 60, 224 long in all.
 */
using UnityEngine;

[System.Serializable]
public class Penguin_Curves__curve_PenguinBShape : PolylineSpline
{
	public Penguin_Curves__curve_PenguinBShape() : base(new Vector3[]{new Vector3(0, 0, 60), new Vector3(52, 0, 60), new Vector3(52, 0, 120), new Vector3(0, 0, 120), new Vector3(0, 0, 60)}) { }
}

using UnityEngine;

/// <summary>
/// The aqua park spur, 150 straight out from the point at 800 on 1Shape; a dead end.
/// </summary>
[System.Serializable]
public class AlpineTrainV1p4_Curves__curve_track_Shape7 : PolylineSpline
{
	public AlpineTrainV1p4_Curves__curve_track_Shape7() : base(new Vector3[]{new Vector3(0.2498f, 10, 200), new Vector3(0.2498f, 10, 350)}) { }
}

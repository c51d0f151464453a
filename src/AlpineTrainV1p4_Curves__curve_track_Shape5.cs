using UnityEngine;

/// <summary>
/// The yeti cave: a 30 stem from the point at 600 on 1Shape, then a triangle of 80, 80 and 100 back to the stem's top.
/// </summary>
[System.Serializable]
public class AlpineTrainV1p4_Curves__curve_track_Shape5 : PolylineSpline
{
	public AlpineTrainV1p4_Curves__curve_track_Shape5() : base(new Vector3[]{new Vector3(200.2498f, 10, 200), new Vector3(200.2498f, 10, 230), new Vector3(150.2498f, 10, 292.45f), new Vector3(100.2498f, 10, 230), new Vector3(200.2498f, 10, 230)}) { }
}

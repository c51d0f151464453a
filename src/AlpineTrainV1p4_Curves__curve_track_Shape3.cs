using UnityEngine;

/// <summary>
/// The orca cave spur, 80 straight out from the point at 200 on 1Shape; a dead end.
/// </summary>
[System.Serializable]
public class AlpineTrainV1p4_Curves__curve_track_Shape3 : PolylineSpline
{
	public AlpineTrainV1p4_Curves__curve_track_Shape3() : base(new Vector3[]{new Vector3(200, 0, 0), new Vector3(200, 0, -80)}) { }
}

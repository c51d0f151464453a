using UnityEngine;

/// <summary>
/// Closes the main circuit from the end of 1Shape back to its start.
/// </summary>
[System.Serializable]
public class AlpineTrainV1p4_Curves__curve_track_Shape2 : PolylineSpline
{
	public AlpineTrainV1p4_Curves__curve_track_Shape2() : base(new Vector3[]{new Vector3(0, 5, 100), new Vector3(0, 0, 0)}) { }
}

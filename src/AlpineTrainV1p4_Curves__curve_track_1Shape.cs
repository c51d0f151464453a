/*
 * Serializable partial spline shape built on ArcLengthSpline, adding one static field shared by
 * all instances.
 */
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public partial class AlpineTrainV1p4_Curves__curve_track_1Shape : ArcLengthSpline
{
    [System.NonSerialized]
    private static double u_min;
    public AlpineTrainV1p4_Curves__curve_track_1Shape() { }
}

using UnityEngine;
using System;
/// <summary>
/// The alpine layout: the main circuit (1Shape then Shape2) with the orca cave spur (Shape3), the
/// yeti cave loop (Shape5) and the aqua park spur (Shape7) behind their points.
/// </summary>
[Serializable]
public class AlpineTrainV1p4_Curves__Network : AlpineTrainNetwork {
	public AlpineTrainV1p4_Curves__Network(){
		ArcLengthSpline main = new AlpineTrainV1p4_Curves__curve_track_1Shape();
		ArcLengthSpline back = new AlpineTrainV1p4_Curves__curve_track_Shape2();
		ArcLengthSpline orca = new AlpineTrainV1p4_Curves__curve_track_Shape3();
		ArcLengthSpline yeti = new AlpineTrainV1p4_Curves__curve_track_Shape5();
		ArcLengthSpline aqua = new AlpineTrainV1p4_Curves__curve_track_Shape7();
		
		TrackJunction j00 = addJoin("TrackJoin_00");
		TrackJunction j03 = addJunction("TrackPoints_03");
		TrackJunction j04 = addJoin("TrackJoin_04");
		TrackJunction j05 = addJunction("TrackPoints_05");
		TrackJunction j06 = addJunction("TrackPoints_06");
		TrackJunction j07 = addJoin("TrackJoin_07");
		TrackJunction j08 = addJoin("TrackJoin_08");
		TrackJunction j09 = addJoin("TrackJoin_09");
		TrackJunction j10 = addJunction("TrackPoints_09");
		TrackJunction j11 = addJoin("TrackJoin_11");
		
		TrackSegment.setSpline(main, 0f);
		layPiece(addSegment(j00, "B", j03, "A", 200f));
		layPiece(addSegment(j03, "R", j04, "A", 420f));
		layPiece(addSegment(j04, "B", j05, "A", 600f));
		layPiece(addSegment(j05, "L", j09, "A", 700f));
		layPiece(addSegment(j09, "B", j10, "A", 800f));
		layPiece(addSegment(j10, "L", j11, "A", endOf(main)));
		
		TrackSegment.setSpline(back, 0f);
		layPiece(addSegment(j11, "B", j00, "A", endOf(back)));
		
		TrackSegment.setSpline(orca, 0f);
		layPiece(addSegment(j03, "L", null, null, endOf(orca)));
		
		TrackSegment.setSpline(yeti, 0f);
		layPiece(addSegment(j05, "R", j06, "A", 30f));
		layPiece(addSegment(j06, "L", j07, "A", 110f));
		layPiece(addSegment(j07, "B", j08, "A", 190f));
		layPiece(addSegment(j08, "B", j06, "R", endOf(yeti)));
		
		TrackSegment.setSpline(aqua, 0f);
		layPiece(addSegment(j10, "R", null, null, endOf(aqua)));
	}
	
	// The curve's end as the largest float that does not pass its length.
	private static float endOf(ArcLengthSpline spline) {
		float end = (float)spline.length;
		return end > spline.length ? MathF.BitDecrement(end) : end;
	}
	
	// One piece with one LOD, sampled from the segment's start to its end every 5 units.
	private static void layPiece(TrackSegment seg) {
		float from = seg.getStartDist(), to = seg.getEndDist();
		int n = (int)Math.Ceiling((to - from)/5f);
		float[] samples = new float[n + 1];
		for (int i = 0; i < n; i++)
			samples[i] = from + 5f*i;
		samples[n] = to;
		seg.addPiece().addLOD(0.01f, samples);
	}
}

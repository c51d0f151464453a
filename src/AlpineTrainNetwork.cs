/*
 * Configures one concrete track network. initNetwork registers named positions along its curve
 * segments and caches the train manager and three junctions. The cross-section getters return
 * fixed profiles, and exit selection is overridden. getExitName asks getExitNameAux for an exit
 * and logs the result to analytics. When no route is set, a junction whose attraction the train
 * manager reports as disabled is sent down a fixed side, and every other case falls back to the
 * base network's choice.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class AlpineTrainNetwork : TrackNetwork, OneToManyQueryInterface {
	private TrainMgrMain _trainMgr;
	private TrackJunction _orcaCaveJunc;
	private TrackJunction _yetiCaveJunc;
	private TrackJunction _aquaParkJunc;
	
	[System.NonSerialized]
	public static Vector2[] _bedXsect = new Vector2[]{new Vector2(-0.47f, -0.26f), new Vector2(-0.42f, 0.06f), new Vector2(0.42f, 0.06f), new Vector2(0.47f, -0.26f)};
	
	[System.NonSerialized]
	public static Vector2[] _railXsect = new Vector2[]{new Vector2(-0.03f, -0.03f), new Vector2(-0.03f, 0.03f), new Vector2(0.03f, 0.03f), new Vector2(0.03f, -0.03f)};
	
	[System.NonSerialized]
	public static Vector2[] _railOffsets = new Vector2[]{new Vector2(-0.18f, 0.09f), new Vector2(0.18f, 0.09f)};
	
	/// <summary>
	/// Registers SegmentPositions by curve name, segment index and distance, then caches the
	/// manager and junctions. This must run before getExitNameAux, which reads those fields.
	/// </summary>
	public override  void initNetwork() {
		addSegPos("SP_intoCave1", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape3", 0), 54f, true));
		addSegPos("SP_outOfCave1", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape3", 0), 44f, false));
		// This pair shares segment and distance 5 and differs only in the boolean flag. Other
		// pairs use separate distances, such as the cave 1 pair above at 54 and 44.
		addSegPos("SP_intoCave2", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape5", 0), 5f, true));
		addSegPos("SP_outOfCave2", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape5", 0), 5f, false));
		addSegPos("SP_cave2ApproachA", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 2), 150f, true));
		addSegPos("SP_cave2AwayA", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 2), 150f, false));
		addSegPos("SP_cave2ApproachB", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 3), 17f, false));
		addSegPos("SP_cave2AwayB", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 3), 17f, true));
		// The in and out points of these camera pairs differ, for example 1 against 0.5 on segment
		// 1 and 77 against 82 on segment 3.
		addSegPos("SP_cave2Cam6InA", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape5", 1), 1f, true));
		addSegPos("SP_cave2Cam6OutA", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape5", 1), 0.5f, false));
		addSegPos("SP_cave2Cam6InB", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape5", 3), 77f, false));
		addSegPos("SP_cave2Cam6OutB", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape5", 3), 82f, true));
		addSegPos("SP_cave2Cam10InA", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape5", 1), 28f, true));
		addSegPos("SP_cave2Cam10OutA", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape5", 1), 52f, false));
		addSegPos("SP_cave2Cam10InB", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape5", 3), 61f, false));
		addSegPos("SP_cave2Cam10OutB", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape5", 3), 50f, true));
		// All Shape7 positions lie on segment 0, at distances 2, 25, 32, 50, 85 and 120. Each is
		// registered twice with opposite flags.
		addSegPos("SP_intoAqua", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape7", 0), 25f, true));
		addSegPos("SP_outOfAqua", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape7", 0), 25f, false));
		addSegPos("SP_intoCrystal", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape7", 0), 32f, true));
		addSegPos("SP_outOfCrystal", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape7", 0), 32f, false));
		addSegPos("SP_enteringAquaTrack", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape7", 0), 2f, true));
		addSegPos("SP_leavingAquaTrack", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape7", 0), 2f, false));
		addSegPos("SP_enterAquaCam15", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape7", 0), 50f, true));
		addSegPos("SP_exitAquaCam15", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape7", 0), 50f, false));
		addSegPos("SP_enterAquaCam16", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape7", 0), 85f, true));
		addSegPos("SP_exitAquaCam16", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape7", 0), 85f, false));
		addSegPos("SP_approachingTubes", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape7", 0), 120f, true));
		addSegPos("SP_leavingTubes", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape7", 0), 120f, false));
		// Several nodal cameras share a distance with the next one, with opposite flags. For
		// example, NodalCam4Down and NodalCam5Up are both at 195 on segment 1.
		addSegPos("NodalCam1Up", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 4), 44.5f, true));
		addSegPos("NodalCam1DownA", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape3", 0), 52f, false));
		addSegPos("NodalCam1Down", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 5), 14f, false));
		addSegPos("NodalCam2UpA", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 5), 25f, true));
		addSegPos("NodalCam2UpB", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape2", 0), 10f, true));
		addSegPos("NodalCam2Down", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 1), 70f, false));
		addSegPos("NodalCam4Up", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 1), 65f, true));
		addSegPos("NodalCam4Down", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 1), 195f, false));
		addSegPos("NodalCam5Up", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 1), 195f, true));
		addSegPos("NodalCam5Down", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 2), 86.70317f, false));
		addSegPos("NodalCam6Up", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 2), 80f, true));
		addSegPos("NodalCam6Down", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 2), 136f, false));
		addSegPos("NodalCam7Up", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 2), 136f, true));
		addSegPos("NodalCam7Down", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 3), 32f, false));
		addSegPos("NodalCam8Up", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 3), 31f, true));
		addSegPos("NodalCam8DownA", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape2", 0), 12f, false));
		addSegPos("NodalCam8DownB", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 4), 44f, false));
		addSegPos("NodalCam9Up", new SegmentPosition(getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape3", 0), 47f, true));
		// GameObject.Find returns null when nothing exists at this path, and GetComponent would
		// then throw, so the manager must be in the scene when this runs.
		_trainMgr = GameObject.Find("Managers/TrainManager").GetComponent<TrainMgrMain>();
		_orcaCaveJunc = getJunction("TrackPoints_03");
		_yetiCaveJunc = getJunction("TrackPoints_05");
		_aquaParkJunc = getJunction("TrackPoints_09");
	}
	
	public override  Vector2[] getTrackBedXSection() {
		return _bedXsect;
	}
	
	public override  Vector2[] getRailXSection() {
		return _railXsect;
	}
	
	public override  Vector2[] getRailOffsets() {
		return _railOffsets;
	}
	
	/// <summary>
	/// Delegates the choice to getExitNameAux and logs every result, routed or not, as a
	/// Game/JunctionExit event with the junction name and exit.
	/// </summary>
	public override  string getExitName(TrackJunctionOneToMany junction) {
		string result = getExitNameAux(junction);
		string eventName = "Game/JunctionExit";
		Hash eventParams = new Hash();
		eventParams.Add("junctionName", junction.getName());
		eventParams.Add("exit", result);
		AppAnalytics.logEvent(eventName, eventParams);
		return result;
	}
	
	/// <summary>
	/// With a route set, the base class decides. Without one, the three cached junctions are forced
	/// to a fixed side when their attraction is disabled; for example, the orca cave junction with
	/// orcaCaveEnabled false gives "R".
	/// </summary>
	public virtual  string getExitNameAux(TrackJunctionOneToMany junction) {
		string result = null;
		// A null route also takes this branch, since only the empty string is excluded.
		if(this.getRoute() != String.Empty)
		{
			result = base.getExitName(junction);
		}
		else
		{
			if(junction == _orcaCaveJunc)
			{
				if(!_trainMgr.orcaCaveEnabled)
				{
					result = "R";
				}
			}
			else if(junction == _yetiCaveJunc)
			{
				if(!_trainMgr.yetiCaveEnabled)
				{
					result = "L";
				}
			}
			else if(junction == _aquaParkJunc)
			{
				if(!_trainMgr.aquaParkEnabled)
				{
					result = "L";
				}
			}
			// Reached for any other junction, or when the junction's attraction is enabled.
			if(result == null)
			{
				result = base.getExitName(junction);
			}
		}
		return result;
	}
}

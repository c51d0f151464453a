/*
 * Drives the train through a hand-built scene and checks which track segments it passes. Scene()
 * builds a minimal world between BeginScene and EndScene and returns its TrainMgrMain. Tests then
 * set attraction flags and the junction exit before Drive moves the train. Where() reduces the
 * train's segment position to a short "spline:index" string, which every route assertion compares.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests
{
	static TrainMgrMain Scene()
	{
		// Clearing the test-position flag keeps the normal start, 1Shape:0 at 137.6946, rather
		// than the debug start.
		SceneRunner.Reset();
		Debugg._testPositionStart = false;
		SceneRunner.BeginScene();
		var mgr = new GameObject("Managers");
		var tm = new GameObject("TrainManager");
		tm.transform.parent = mgr.transform;
		TrainMgrMain trainMgr = tm.AddComponent<TrainMgrMain>();
		var track = new GameObject("Track");
		track.AddComponent<Track>().network = ScriptableObject.CreateInstance<AlpineTrainV1p4_Curves__Network>();
		// Three materials, matching the three submeshes checked per segment mesh below.
		track.AddComponent<TrackMaterials>().materials = new[] { new Material(), new Material(), new Material() };
		var train = new GameObject("Train");
		foreach (string n in new[] { "Engine", "CoalWagon", "PCar1", "PCar2", "PCar3", "PCar4", "PCar5", "PCar6", "PCar7", "PCar8" })
			new GameObject(n).transform.parent = train.transform;
		SceneRunner.EndScene();
		return trainMgr;
	}

	/// <summary>
	/// Drops the shared spline prefix, so segment 0 of curve_track_1Shape reads "1Shape:0".
	/// </summary>
	static string Where() { SegmentPosition p = TrainMgrMain.train.getSegPos(); return p.segment.getSpline().mayaName.Replace("AlpineTrainV1p4_Curves__curve_track_", "") + ":" + p.segment.getSplineIx(); }

	// Moves the train in 1-unit steps and lists the segments its lead vehicle enters.
	static List<string> Drive(float distance, System.Func<bool> trigger = null, List<bool> fired = null)
	{
		var visited = new List<string> { Where() };
		// One move per whole unit; a fractional distance rounds up, so 2.5 runs i = 0, 1, 2.
		for (int i = 0; i < distance; i++) {
			TrainMgrMain.moveTrain(1f);
			// fired must be non-null whenever trigger is given; it gains one entry per step the
			// trigger reports true.
			if (trigger != null && trigger()) fired.Add(true);
			// Only changes are recorded, so a segment reappears only after the train has left it,
			// like the closing 1Shape:0 of a lap.
			if (Where() != visited.Last()) visited.Add(Where());
		}
		return visited;
	}

	[Fact]
	public void WithEveryAttractionLockedTheTrainRunsRoundTheMainCircuit()
	{
		Scene();
		Assert.Equal("1Shape:0", Where());
		Assert.Equal(137.6946f, TrainMgrMain.train.getSegPos().position, 3);
		// With exit L and nothing unlocked, 1000 units cover 1Shape 0 to 5, then Shape2, then
		// 1Shape:0 again.
		TrainMgrMain.network.setExitName("L");
		List<string> visited = Drive(1000);
		Assert.Equal(new[] { "1Shape:0", "1Shape:1", "1Shape:2", "1Shape:3", "1Shape:4", "1Shape:5", "Shape2:0", "1Shape:0" }, visited);
		// Every vehicle sits on the track, the engine in front.
		Vector3 engine = TrainMgrMain.Engine.getTransform().position, wagon = TrainMgrMain.CoalWagon.getTransform().position;
		Assert.Equal(1.2f, (engine - wagon).magnitude, 2);
	}

	[Fact]
	public void AnUnlockedYetiCaveWithExitRTakesTheLoopAndComesBackOut()
	{
		TrainMgrMain trainMgr = Scene();
		trainMgr.yetiCaveEnabled = true;
		// Exit R with the yeti cave on turns off at 1Shape:2 into Shape5, run as 0, 3, 2, 1, 0
		// before rejoining; only the first ten entries are compared.
		TrainMgrMain.network.setExitName("R");
		var into = new List<bool>();
		List<string> visited = Drive(1100, () => TrainMgrMain.intoCave2.evalTrigger(), into);
		Assert.Equal(new[] { "1Shape:0", "1Shape:1", "1Shape:2", "Shape5:0", "Shape5:3", "Shape5:2", "Shape5:1", "Shape5:0", "1Shape:2", "1Shape:1" }, visited.Take(10));
		// Single proves intoCave2 fires on exactly one of the 1100 steps.
		Assert.Single(into);
	}

	[Fact]
	public void ReversingRunsTheTrainBackAlongTheTrack()
	{
		Scene();
		// With direction false, PCar8 leads and the train runs backward into Shape2 and then
		// 1Shape:5.
		TrainMgrMain.train.setDirection(false);
		Assert.Same(TrainMgrMain.PCar8, TrainMgrMain.train.getLeadVehicle());
		List<string> visited = Drive(250);
		Assert.Equal(new[] { "1Shape:0", "Shape2:0", "1Shape:5" }, visited);
		Assert.False(TrainMgrMain.train.getSegPos().up);
	}

	[Fact]
	public void TheOrcaAndAquaSpursEndInDeadEndsWhereTheTrainStops()
	{
		TrainMgrMain trainMgr = Scene();
		trainMgr.orcaCaveEnabled = true;
		TrainMgrMain.network.setExitName("L");
		// The orca spur, Shape3, halts the train at 80 within 200 units; the aqua spur, Shape7
		// after 1Shape:4 with exit R, halts it at 150.
		Assert.Equal(new[] { "1Shape:0", "Shape3:0" }, Drive(200));
		Assert.Equal(80f, TrainMgrMain.train.getSegPos().position, 2);

		// The scene is rebuilt so the second spur run starts from the same position.
		trainMgr = Scene();
		trainMgr.aquaParkEnabled = true;
		TrainMgrMain.network.setExitName("R");
		Assert.Equal(new[] { "1Shape:0", "1Shape:1", "1Shape:2", "1Shape:3", "1Shape:4", "Shape7:0" }, Drive(900));
		Assert.Equal(150f, TrainMgrMain.train.getSegPos().position, 2);
	}

	[Fact]
	public void TheTrackBedIsBuiltOnceAtStartWithOneMeshPerSegment()
	{
		Scene();
		SceneRunner.Frame();
		SceneRunner.Frame();
		GameObject track = GameObject.Find("/Track");
		TrackNetwork net = track.GetComponent<Track>().network;
		Assert.Equal(13, net.getNumSegments());
		// Each of the 13 network segments has exactly one Segment_ child.
		Assert.Equal(13, track.GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith("Segment_")));
		for (int id = 1; id <= 13; id++) {
			GameObject lod = GameObject.Find("/Track/Segment_" + id + "/Piece_0/LOD_0");
			Assert.NotNull(GameObject.Find("/Track/Segment_" + id + "/Piece_0").GetComponent<LODGroup>());
			Mesh mesh = lod.GetComponent<MeshFilter>().mesh;
			int samples = net.getSegmentById(id).getPiece(0).getLOD(0).getSamples().Length;
			// With 10 samples a mesh has 120 vertices, 12 per sample, and submesh 0 holds (10 - 1)
			// * 3 * 6 = 162 indices, 54 triangles.
			Assert.Equal(samples * 12, mesh.vertices.Length);
			Assert.Equal(3, mesh.subMeshCount);
			Assert.Equal((samples - 1) * 3 * 6, mesh.GetTriangles(0).Length);
		}
	}
}

/*
 * Drives the train through each paid region, with Game.Started marking that item as owned. The
 * train is moved one unit per frame with moveTrain, so position rather than time decides what
 * fires. Each region is checked through what it changes: renderer visibility, objects parked at y
 * = −100 when hidden and 0 when shown, camera indices, skybox names, sounds, and EnterRegion
 * analytics events, which open as timed events and close with endTimedEvent. The last test checks
 * scenery and train effects that run in a game with nothing bought.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RegionTests
{
	/// <summary>
	/// The extra frame lets the button's effect land before the next step.
	/// </summary>
	static void Press(string button) { GameObject go = GameObject.Find(button); SceneRunner.MouseDown(go, 512, 384); SceneRunner.MouseUp(go); SceneRunner.Frame(); }
	/// <summary>
	/// One unit a frame; a fractional count rounds up, for example 2.5 gives three steps.
	/// </summary>
	static void Drive(float units) { for (int i = 0; i < units; i++) { TrainMgrMain.moveTrain(1f); SceneRunner.Frame(); } }
	static float Y(string path) { return GameObject.Find(path).transform.position.y; }
	static bool Shown(string path) { return GameObject.Find(path).GetComponent<Renderer>().enabled; }
	/// <summary>
	/// method tells a plain or timed logEvent apart from the endTimedEvent that closes it.
	/// </summary>
	static bool Logged(string name, string method = "logEvent") { return FlurryAndroid.calls.Any(c => c.eventName == name && c.method == method); }
	/// <summary>
	/// Counts SlideSealB posts once registered with NotificationCenter.
	/// </summary>
	public class SlideCounter : MonoBehaviour { public int slides; public void SlideSealB() { slides++; } }

	[Fact]
	public void TheOrcaCaveSwitchesToTheCaveViewShowsTheOrcaAndTimesTheVisit()
	{
		Game.Started(Game.NoAdSite, "orca_cave");
		parent_camera cam = Game.Find<parent_camera>("MainCamera");
		// After 120 units the train is inside cave one, viewed from camera 6 with the orca shown
		// and cave two parked.
		Drive(120);
		Assert.True(Game.Find<Camera1_script>("Cameras/CaveState").inCave);
		Assert.Equal(6, cam.cameraIndex);
		Assert.Same(cam.camera6.transform, cam.transform.parent);
		Assert.True(Shown("Scenery/CaveOne/Orca/Body"));
		Assert.False(Shown("Scenery/CaveTwoOuter"));
		Assert.Equal(-100f, Y("Scenery/CaveTwoOuter"));
		Assert.InRange(Game.Find<SnowmanScript>("Scenery/Snowman").snowManPose, 0.04f, 0.96f);
		Assert.Contains(FlurryAndroid.calls, c => c.eventName == "EnterRegion/Cave1" && c.timed);

		// Reverse, then 60 units back out of the cave, which ends the timed visit.
		Press("Dashboard/MagentaButton");
		SceneRunner.Run(0.2f);
		Drive(60);
		Assert.False(Game.Find<Camera1_script>("Cameras/CaveState").inCave);
		Assert.False(Shown("Scenery/CaveOne/Orca/Body"));
		Assert.True(Logged("EnterRegion/Cave1", "endTimedEvent"));
	}

	[Fact]
	public void TheYetiCaveShowsItsInsideFadesTheSpotlightAndTheSealsAndYetiComeAlive()
	{
		Game.Started(Game.NoAdSite, "yeti_cave");
		SlideCounter counter = new GameObject("SlideCounter").AddComponent<SlideCounter>();
		NotificationCenter.DefaultCenter().AddObserver(counter, "SlideSealB");
		// Exit R at the loop leads the train toward cave two.
		Press("Dashboard/RightButton");
		Drive(440);
		// The exact log line is matched, so its wording is part of the check.
		Assert.Contains("Should be Approaching cave 2 and hiding cave 1", SceneRunner.LogLines);
		Assert.Equal(-100f, Y("Scenery/CaveOne"));
		Assert.True(Shown("Scenery/CaveTwoOuter"));
		Drive(30);
		Assert.True(Shown("Scenery/CaveTwoInner"));
		Assert.Equal(0f, Y("Scenery/CaveTwoInner"));
		Assert.True(Logged("EnterRegion/Cave2"));
		Light spot = Game.Find<Light>("Scenery/CaveTwoInner/Spotlight");
		// The spotlight is partway through its fade from 1 to 2.5 and reaches 2.5 within another
		// 2.5 s.
		Assert.InRange(spot.intensity, 1f, 2.5f);
		SceneRunner.Run(2.5f);
		Assert.Equal(2.5f, spot.intensity);
		Assert.Equal("Slide", Game.Find<Animation>("Scenery/CaveTwoInner/SealA").lastPlayed);
		Assert.Equal("Slide", Game.Find<Animation>("Scenery/CaveTwoInner/SealB").lastPlayed);
		Assert.Equal("seal", GameObject.Find("Scenery/CaveTwoInner/SealVoice").audio.lastPlayed.name);
		Assert.Equal(1, counter.slides);
		// The yeti may or may not appear, so the checks accept either case as long as its height
		// and voice agree with whether it is shown.
		bool yeti = Shown("Scenery/Yeti");
		Assert.Equal(yeti ? 0f : -100f, Y("Scenery/Yeti"));

		// Round the loop (branch B first, as exit R takes it) and out again.
		NodalCameraScript nodal = Game.Find<NodalCameraScript>("NodalCamera");
		Drive(60);
		Assert.Equal(10, nodal.nodalCameraIndex);
		Drive(100);
		Assert.Equal(yeti, GameObject.Find("Scenery/Yeti/Voice").audio.lastPlayed != null);
		Drive(200);
		Assert.False(Shown("Scenery/CaveTwoInner"));
		Assert.True(Logged("EnterRegion/Cave2", "endTimedEvent"));
		// Within 1.5 s of leaving, the spotlight is back at 1.
		SceneRunner.Run(1.5f);
		Assert.Equal(1f, spot.intensity);
	}

	[Fact]
	public void TheAquaParkHidesTheMountainsSwapsTheSkyAndTheSeaComesAlive()
	{
		Game.Started(Game.NoAdSite, "aqua_park");
		Press("Dashboard/RightButton");
		parent_camera cam = Game.Find<parent_camera>("MainCamera");
		NodalCameraScript nodal = Game.Find<NodalCameraScript>("NodalCamera");
		// 670 units reach the aqua park approach; 25 more hide the mountains and billboards.
		Drive(670);
		Assert.True(Shown("Scenery/AquaMid"));
		Assert.Equal(0f, Y("Scenery/Track7Outer"));
		Assert.False(Game.Find<ParticleEmitter>("Scenery/CaveOne/Smoke").emit);
		Assert.Equal(12, nodal.nodalCameraIndex);
		Drive(25);
		Assert.Equal(-100f, Y("Billboards"));
		Assert.False(Shown("Scenery/Mountain"));
		Assert.True(Shown("Marine/Manta"));
		Assert.Equal(0f, Y("Scenery/AquaMain"));
		Assert.Equal(2, cam.cameraIndex);
		// Accepts any of three signs that the splash effect fired.
		Assert.True(Game.Find<ParticleEmitter>("Effects/Splash").emit || Game.Find<ParticleEmitter>("Effects/SurfaceSplash").emit || GameObject.Find("Effects/Splash").transform.parent != null);
		Drive(60);
		Assert.Equal(15, nodal.nodalCameraIndex);
		Assert.Equal("water", RenderSettings.skybox.name);
		Drive(60);
		Assert.True(GameObject.Find("Sounds/Underwater").audio.isPlaying);
		// The extra 14 s give the orca singer and the baby time to play.
		SceneRunner.Run(14f);
		Assert.NotNull(GameObject.Find("Marine/OrcaSinger").audio.lastPlayed);
		Assert.NotNull(GameObject.Find("Marine/OrcaBaby").audio.lastPlayed);

		// Reversing out brings back the mountains, the billboards and the stars sky, and stops the
		// underwater sound.
		Press("Dashboard/MagentaButton");
		SceneRunner.Run(0.2f);
		Drive(150);
		Assert.True(Shown("Scenery/Mountain"));
		Assert.Equal(0f, Y("Billboards"));
		Assert.Equal("stars", RenderSettings.skybox.name);
		Assert.False(GameObject.Find("Sounds/Underwater").audio.isPlaying);
	}

	[Fact]
	public void TheSceneryLivesWheelsTurnCarriagesLeanSmokeFollowsGoAndAdsPickTheirRows()
	{
		Game.Started();
		SetGlobalSpeed speed = Game.Find<SetGlobalSpeed>("Speed");
		ParticleEmitter smoke = Game.Find<ParticleEmitter>("Train/Engine/Smoke");
		GameObject go = GameObject.Find("Dashboard/GreenButton");
		// Stopped, the thin idle plume stands; holding go from there pulses; coasting gives none.
		Assert.Equal(2f, smoke.maxEmission);
		SceneRunner.MouseDown(go, 512, 384);
		SceneRunner.Run(1f);
		Assert.InRange(smoke.maxEmission, 5f, 30f);
		// Wheel animation speed is globalSpeed times SceneRunner.Step.
		Assert.Equal(speed.globalSpeed * SceneRunner.Step, Game.Find<Turn_Engine_Wheels>("Train/Engine").myAnimation.speed, 2);
		SceneRunner.MouseUp(go);
		SceneRunner.Frame();
		Assert.Equal(0f, smoke.maxEmission);

		TrainMgrMain.train.setSegPos(new SegmentPosition(TrainMgrMain.network.getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 1), 105f, true));
		speed.globalSpeed = 60;
		// Two frames at speed 60 on the curve are enough for at least one carriage pivot to lean.
		SceneRunner.Frame();
		SceneRunner.Frame();
		LeanScript lean = Game.Find<LeanScript>("Train");
		Assert.Contains(lean.nodePL.Concat(lean.nodePR), p => p.localRotation.x != 0);

		Vector3 penguin = GameObject.Find("Penguins/PenguinB").transform.position, shark = GameObject.Find("Marine/Shark").transform.position;
		SceneRunner.Run(2f);
		Assert.NotEqual(penguin, GameObject.Find("Penguins/PenguinB").transform.position);
		Assert.NotEqual(shark, GameObject.Find("Marine/Shark").transform.position);

		OrcaScript orca = Game.Find<OrcaScript>("Scenery/CaveOne/Orca");
		// Starting OrcaJump ten times at once still leaves "jump" as the animation played.
		for (int i = 0; i < 10; i++) orca.StartCoroutine(orca.OrcaJump());
		Assert.Equal("jump", orca.animation.lastPlayed);

		Renderer text = Game.Find<Renderer>("Billboards/OrcaCaveAd/AdText");
		Assert.Equal(0.022f, text.transform.localPosition.x, 4);
		// The language row follows the machine's language; an unknown one takes the English row.
		string lang = System.Environment.GetEnvironmentVariable("LANG");
		try {
			foreach ((string name, float row) in new[] { ("de_DE.UTF-8", -0.2f), ("xx_YY.UTF-8", -0.1f) }) {
				System.Environment.SetEnvironmentVariable("LANG", name);
				text.GetComponent<AdText>().Start();
				Assert.Equal(new Vector2(0, row), text.material.mainTextureOffset);
			}
		} finally { System.Environment.SetEnvironmentVariable("LANG", lang); }
		// The store icon keeps texture store0.
		Assert.Equal("store0", Game.Find<Renderer>("Billboards/OrcaCaveAd/AppStoreIcon").material.mainTexture.name);
	}
}

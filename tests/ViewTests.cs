/*
 * Drives the dashboard and camera scripts through simulated input and notifications. Press clicks
 * a named object at 512,384 and runs one frame. Post sends a named notification from the
 * PositionDirection object and runs a frame. Each test starts from Game.Started(). It then asserts
 * on camera indices, GUI insets, audio, textures and the FlurryAndroid call log.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ViewTests
{
	static void Press(string button) { GameObject go = GameObject.Find(button); SceneRunner.MouseDown(go, 512, 384); SceneRunner.MouseUp(go); SceneRunner.Frame(); }
	static void Post(string name) { NotificationCenter.DefaultCenter().PostNotification(GameObject.Find("Managers/PositionDirection").transform, name); SceneRunner.Frame(); }

	[Fact]
	public void TheCameraButtonCyclesTheViewsSkippingInCaves()
	{
		Game.Started();
		parent_camera cam = Game.Find<parent_camera>("MainCamera");
		BlueButtonScript blue = Game.Find<BlueButtonScript>("Dashboard/BlueButton");
		var seen = new List<int>();
		// From view 1, six presses step through 2 to 6 and wrap back to 1.
		for (int i = 0; i < 6; i++) { Press("Dashboard/BlueButton"); seen.Add(cam.cameraIndex); }
		Assert.Equal(new[] { 2, 3, 4, 5, 6, 1 }, seen);
		// Back on view 1 the camera hangs under camera1 with a field of view of 30, zoom limits 5
		// to 80, and the button showing numbers[1].
		Assert.Same(cam.camera1.transform, cam.transform.parent);
		Assert.Equal(30f, cam.camera.fieldOfView);
		Assert.Equal(new[] { 5f, 80f }, new[] { cam.minFov, cam.maxFov });
		Assert.Same(blue.numbers[1], blue.guiTexture.texture);

		// In a cave, 1 jumps to 2 and 5 to 6.
		Post("EnteringCave2");
		// Entering the cave moves the view off 1 at once, to 2.
		Assert.Equal(2, cam.cameraIndex);
		seen.Clear();
		for (int i = 0; i < 5; i++) { Press("Dashboard/BlueButton"); seen.Add(cam.cameraIndex); }
		// From 2 the presses give 3, 4, then 6 passing over 5, then 2 passing over 1 after the
		// wrap, then 3.
		Assert.Equal(new[] { 3, 4, 6, 2, 3 }, seen);
		Assert.Same(blue.numbers[3], blue.guiTexture.texture);
	}

	[Fact]
	public void AOneFingerDragPansTheCameraAboveTheToolbar()
	{
		Game.Started();
		Transform cam = GameObject.Find("MainCamera").transform;
		// This touch at y 500 turns the camera to 2,355,0; the same touch at y 100 leaves the
		// angles unchanged.
		SceneRunner.Touch(512, 500, 100, 40, TouchPhase.Moved);
		SceneRunner.Frame();
		Assert.Equal(new Vector3(2, 355, 0), cam.localEulerAngles);
		SceneRunner.Touch(512, 100, 100, 40, TouchPhase.Moved);
		SceneRunner.Frame();
		Assert.Equal(new Vector3(2, 355, 0), cam.localEulerAngles);
	}

	[Fact]
	public void TheNodalCameraMovesToTheNodeItsTriggersNameInTrackOrder()
	{
		Game.Started();
		NodalCameraScript nodal = Game.Find<NodalCameraScript>("NodalCamera");
		// Runs 900 one-unit moves with a frame after each, recording the nodal camera index
		// whenever it changes.
		List<int> Lap()
		{
			var seen = new List<int>();
			for (int i = 0; i < 900; i++) {
				TrainMgrMain.moveTrain(1f);
				SceneRunner.Frame();
				if (seen.Count == 0 || seen.Last() != nodal.nodalCameraIndex) seen.Add(nodal.nodalCameraIndex);
			}
			return seen;
		}
		// The lap ends on node 1, which becomes the nodal camera's parent.
		Assert.Equal(new[] { 0, 3, 2, 4, 5, 6, 7, 0, 1 }, Lap());
		Assert.Same(nodal.nodalCamera[1], nodal.transform.parent);
		// In reverse the engine is at the rear; each Down trigger's node stays.
		TrainMgrMain.train.setDirection(false);
		Assert.Equal(new[] { 1, 0, 7, 6, 5, 4, 3, 2, 1 }, Lap());
	}

	[Fact]
	public void TheTopMenuSlidesOutAndInAndItsButtonsPickMusicColourAndTheWebBar()
	{
		Game.Started();
		GUITexture topGui = Game.Find<GUITexture>("Dashboard/TopGui");
		// sf scales design pixels to the screen; if Screen.width were twice guiSize, the full 148
		// slide would move 296 pixels.
		float rest = topGui.pixelInset.y, sf = Screen.width / Gui_Manager.guiSize;
		Press("Dashboard/TopMenuButton");
		// Just under 0.1 the menu is halfway, 74 scaled pixels down, checked to whole pixels; 0.2
		// more brings it fully out at 148.
		SceneRunner.Run(0.1f - SceneRunner.Step);
		Assert.Equal(rest - 74 * sf, topGui.pixelInset.y, 0);
		SceneRunner.Run(0.2f);
		Assert.Equal(rest - 148 * sf, topGui.pixelInset.y, 2);
		// TopButton3 travels with the menu, sitting 200 + 148 scaled pixels below the screen top.
		Assert.Equal(Screen.height - (200 + 148) * sf, Game.Find<GUITexture>("Dashboard/TopButton3").pixelInset.y, 2);

		BackgroundMusicVolume music = Game.Find<BackgroundMusicVolume>("Music");
		// Button 3 starts music1, 5 stops it, 6 gives the engine the engine1 texture, and 7 slides
		// the web bar out; each press is logged with its index.
		Press("Dashboard/TopButton3");
		Assert.Equal("music1", music.audio.clip.name);
		Assert.True(music.audio.isPlaying);
		Press("Dashboard/TopButton5");
		Assert.False(music.audio.isPlaying);
		Press("Dashboard/TopButton6");
		Assert.Equal("engine1", Game.Find<Renderer>("Train/Engine").material.mainTexture.name);
		Press("Dashboard/TopButton7");
		SceneRunner.Run(0.3f);
		Assert.True(Game.Find<WebGuiScript>("Dashboard/WebGui").slideOut);
		Assert.Equal(new[] { "3", "5", "6", "7" }, FlurryAndroid.calls.Where(c => c.eventName == "Controls/TopButtonPressed").Select(c => c.parameters["index"]));
		Assert.Contains(FlurryAndroid.calls, c => c.eventName == "Controls/SlideWebGui");

		// Sliding the menu in also slides the web bar back.
		Press("Dashboard/TopMenuButton");
		SceneRunner.Run(0.3f);
		Assert.Equal(rest, topGui.pixelInset.y, 2);
		Assert.False(Game.Find<WebGuiScript>("Dashboard/WebGui").slideOut);
	}

	[Fact]
	public void TheTestPanelTogglesCausticsAndAnimalsAndTheDebugSwitchesTakeEffect()
	{
		Game.Started();
		// The click at 100,30 switches caustics off and removes Scenery/Caustics; 100,90 removes
		// Penguins; Q logs the train's start position of 137.69.
		SceneRunner.GuiClick(100, 30);
		SceneRunner.Frame();
		Assert.False(GameObject.Find("Scenery/Caustics") != null);
		Assert.Equal("Caustics Off", Game.Find<TestButtonScript>("TestPanel").causticsText);
		SceneRunner.GuiClick(100, 90);
		SceneRunner.Frame();
		Assert.Null(GameObject.Find("Penguins"));
		SceneRunner.Key(KeyCode.Q);
		SceneRunner.Frame();
		Assert.Contains(SceneRunner.LogLines, l => l.StartsWith("Train is at pos  137.69"));

		Unibiller.TestReset();
		Unibiller.TestMarkOwned("orca_cave");
		// The scene is rebuilt with orca_cave owned, so testPositionStart can place the train at
		// 35 on Shape3, the orca spur.
		GameScene.Build(Game.NoAdSite);
		Debugg debugg = Game.Find<Debugg>("Debugg");
		debugg.noIntro = true; debugg.testPositionStart = true; debugg.extraSpeed = true;
		// Awake is rerun on Debugg and then on the train manager after the switches change; the
		// start position asserted below reflects those switches.
		debugg.Awake();
		GameObject.Find("Managers/TrainManager").SendMessage("Awake");
		Assert.Equal("AlpineTrainV1p4_Curves__curve_track_Shape3", TrainMgrMain.train.getSegPos().segment.getSpline().mayaName);
		Assert.Equal(35f, TrainMgrMain.train.getSegPos().position);
		// With noIntro the game is running by 3.5, where the intro sequence still had it stopped
		// at 3; extraSpeed shows as an increment of 0.4.
		SceneRunner.Run(3.5f);
		Assert.True(Game.Find<TrainMgrMain>("Managers/TrainManager").gameRunning);
		Assert.Equal(0.4f, Game.Find<SetGlobalSpeed>("Speed").increment);
	}
}

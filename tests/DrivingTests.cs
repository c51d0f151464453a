/*
 * Checks the driving controls in the full scene: each test starts a game with Game.Started, then
 * holds dashboard buttons through SceneRunner mouse events for a set number of simulated seconds.
 * Speed is read from the SetGlobalSpeed on Speed, and position from the lead vehicle's segment
 * position on TrainMgrMain.train. Expected values are worked from the rates seen in the game, such
 * as speed gained while go is held, coal burnt per second of go, distance per unit of speed and
 * the needle angle formula, so a change to those tunings shows up here. Analytics events are read
 * back from FlurryAndroid.calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrivingTests
{
	/// <summary>
	/// Press, run, release; with 0 seconds the button is only tapped.
	/// </summary>
	static void Hold(string button, float seconds)
	{
		GameObject go = GameObject.Find(button);
		SceneRunner.MouseDown(go, 512, 384);
		SceneRunner.Run(seconds);
		SceneRunner.MouseUp(go);
	}
	static SetGlobalSpeed Speed() { return Game.Find<SetGlobalSpeed>("Speed"); }
	/// <summary>
	/// This is the lead vehicle's position, which becomes the last car once the train is reversed.
	/// </summary>
	static SegmentPosition Lead() { return TrainMgrMain.train.getSegPos(); }

	[Fact]
	public void GoRaisesTheSpeedBurningCoalAndTheTrainMovesThenBrakeStopsIt()
	{
		Game.Started();
		coalScript coal = Game.Find<coalScript>("Train/CoalWagon/Coal");
		RotatingPointer needle = Game.Find<RotatingPointer>("Dashboard/SpeedPointer");
		Hold("Dashboard/GreenButton", 2f);
		// Two seconds of go reach 4.8; the needle then sits at 4.8 × 295 / 100 − 240 = −225.84
		// degrees, against −240 when stopped.
		Assert.Equal(4.8f, Speed().globalSpeed, 1);
		Assert.Equal(4.8f * 295 / 100 - 240, needle.angle, 0);
		// Coal starts at 50 and go burns 1/4.5 per second, so 2 s leave about 49.56.
		Assert.Equal(50f - 2f / 4.5f, coal.coalLeft, 1);
		Assert.True(Lead().position > 140f);
		float at = Lead().position;
		SceneRunner.Run(1f);
		// One second at speed 4.8 covers 4.8 × 0.6 = 2.88 units.
		Assert.Equal(at + 4.8f * 0.6f, Lead().position, 1);
		// 2.5 s of brake are enough to bring 4.8 down to zero.
		Hold("Dashboard/RedButton", 2.5f);
		Assert.Equal(0f, Speed().globalSpeed);
		Assert.Equal(-240f, needle.angle);
		at = Lead().position;
		SceneRunner.Run(1f);
		Assert.Equal(at, Lead().position);

		// Go released while a billboard zoom has stopped the game: the speed stops rising.
		SceneRunner.MouseDown(GameObject.Find("Dashboard/GreenButton"), 512, 384);
		SceneRunner.Run(0.5f);
		SceneRunner.MouseDown(GameObject.Find("Billboards/Board"), 512, 384);
		SceneRunner.Run(0.5f);
		SceneRunner.MouseUp(GameObject.Find("Dashboard/GreenButton"));
		// The board zoom has stopped the game while go is still held, so releasing go must leave
		// the speed frozen.
		float held = Speed().globalSpeed;
		SceneRunner.Run(1f);
		Assert.Equal(held, Speed().globalSpeed);
	}

	[Fact]
	public void AClimbSlowsTheTrainAndADescentSpeedsItUp()
	{
		Game.Started();
		Speed().inertia = 5;
		Hold("Dashboard/GreenButton", 2f);
		SceneRunner.Run(0.5f);
		float flat = Speed().globalSpeed;
		SceneRunner.Run(2f);
		// After go is released, speed holds steady on level track.
		Assert.Equal(flat, Speed().globalSpeed);
		// Moves the train onto a climb, then onto a descent, and checks that the speed shifts by
		// more than 0.5 each time.
		TrainMgrMain.train.setSegPos(new SegmentPosition(TrainMgrMain.network.getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 1), 120f, true));
		SceneRunner.Run(4f);
		float climbed = Speed().globalSpeed;
		Assert.True(climbed < flat - 0.5f);
		TrainMgrMain.train.setSegPos(new SegmentPosition(TrainMgrMain.network.getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 5), 20f, true));
		SceneRunner.Run(4f);
		Assert.True(Speed().globalSpeed > climbed + 0.5f);
	}

	[Fact]
	public void ReverseEasesTheSpeedToZeroBeforeTheDirectionFlipsAndTheTrainRunsBack()
	{
		Game.Started();
		Hold("Dashboard/GreenButton", 1f);
		float speed = Speed().globalSpeed;
		Hold("Dashboard/MagentaButton", 0f);
		// The speed eases down at about one unit per second: after speed/2 seconds it is near
		// half, and it stays forward until it reaches zero.
		SceneRunner.Run(speed / 2);
		Assert.InRange(Speed().globalSpeed, 0.3f * speed, 0.7f * speed);
		Assert.True(Speed().directionForward);
		// The lead vehicle stays the engine until the flip, then becomes PCar8 at the other end.
		Assert.Same(TrainMgrMain.Engine, TrainMgrMain.train.getLeadVehicle());
		SceneRunner.Run(speed / 2 + 0.1f);
		Assert.Equal(0f, Speed().globalSpeed);
		Assert.False(Speed().directionForward);
		Assert.Same(TrainMgrMain.PCar8, TrainMgrMain.train.getLeadVehicle());
		Assert.Contains(FlurryAndroid.calls, c => c.eventName == "Controls/B");
		// Placing the reversed train puts its lead, the last car, at the spot.
		TrainMgrMain.train.setSegPos(new SegmentPosition(Lead().segment, 100f, Lead().up));
		Assert.Equal(100f, Lead().position);
		float at = TrainMgrMain.Engine.getSegPos().position;
		Hold("Dashboard/GreenButton", 1f);
		SceneRunner.Run(1f);
		// After the flip, go drives the engine backwards by more than one unit.
		Assert.True(TrainMgrMain.Engine.getSegPos().position < at - 1f);
	}

	[Fact]
	public void ThePointsButtonsSetTheExitButALockedAttractionForcesItsOwnAndEachChoiceIsLogged()
	{
		Game.Started();
		TrackJunctionOneToMany loopTop = (TrackJunctionOneToMany)TrainMgrMain.network.getJunction("TrackPoints_06");
		// Exit names are read back at TrackPoints_06 right after each tap.
		Hold("Dashboard/RightButton", 0f);
		Assert.Equal("R", TrainMgrMain.network.getExitName(loopTop));
		Hold("Dashboard/LeftButton", 0f);
		Assert.Equal("L", TrainMgrMain.network.getExitName(loopTop));
		// Left at the locked orca cave still takes R, along the main line.
		TrainMgrMain.moveTrain(70f);
		Assert.Equal(1, Lead().segment.getSplineIx());
		Assert.Equal("AlpineTrainV1p4_Curves__curve_track_1Shape", Lead().segment.getSpline().mayaName);
		// The most recent JunctionExit event records the junction passed and the exit taken.
		FlurryAndroid.Call exit = FlurryAndroid.calls.Last(c => c.eventName == "Game/JunctionExit");
		Assert.Equal("TrackPoints_03", exit.parameters["junctionName"]);
		Assert.Equal("R", exit.parameters["exit"]);
	}

	[Fact]
	public void RunningOutOfCoalWarnsOnceLetsTheTrainOnlyCreepAndStoppingInTheCoalAreaRefuels()
	{
		Game.Started();
		coalScript coal = Game.Find<coalScript>("Train/CoalWagon/Coal");
		GUITexture sign = Game.Find<GUITexture>("Dashboard/NoCoalSign");
		Renderer icon = Game.Find<Renderer>("Dashboard/CoalIcon");
		// At 1/4.5 per second, 0.05 coal lasts 0.225 s, so the coal runs out early in the 6 s
		// hold.
		coal.coalLeft = 0.05f;
		Hold("Dashboard/GreenButton", 6f);
		Assert.Equal(0f, coal.coalLeft);
		Assert.False(Speed().haveCoal);
		Assert.Single(FlurryAndroid.calls, c => c.eventName == "Game/NoMoreCoal");
		Assert.True(sign.HitTest(new Vector3(512, 384, 0)));
		// Without coal, go can only push the speed to about 10.
		Assert.InRange(Speed().globalSpeed, 9.9f, 10.05f);
		Color flashing = icon.material.color;
		SceneRunner.Run(0.5f);
		// The icon colour differs half a second later, so it is flashing.
		Assert.NotEqual(flashing.r, icon.material.color.r);
		SceneRunner.Run(0.5f);
		// The sign goes away about 6 s after the coal ran out, so it is still up after 6 s and
		// gone after 7 s.
		Assert.False(sign.enabled);

		// Coast to the coal area (around 250 on the main curve) and stop there.
		for (int i = 0; i < 6000 && !(Lead().segment.getSplineIx() == 1 && Lead().position > 38f); i++) SceneRunner.Frame();
		Hold("Dashboard/RedButton", 4.5f);
		Assert.Equal(0f, Speed().globalSpeed);
		// Standing still for 5 s in the coal area refills to 100 and stops the flashing.
		SceneRunner.Run(5f);
		Assert.True(Speed().haveCoal);
		Assert.Equal(100f, coal.coalLeft, 2);
		Assert.False(Game.Find<FlashIconColours>("Dashboard/CoalIcon").flash);
		// The coal needle reads 60 − (100 − coal) × 3, so 60 when full.
		Assert.Equal(60 - (100 - coal.coalLeft) * 3, Game.Find<RotatingPointer>("Dashboard/CoalPointer").angle, 3);
	}

	[Fact]
	public void TheHornTootsADoubleTapChangesTheMusicAndTheSoundsFollowTheSpeed()
	{
		Game.Started();
		AudioSource horn = GameObject.Find("Dashboard/HornButton").audio;
		Hold("Dashboard/HornButton", 0f);
		Assert.True(horn.isPlaying);
		Assert.Equal("toot", horn.lastPlayed.name);
		BackgroundMusicVolume music = Game.Find<BackgroundMusicVolume>("Music");
		Assert.Equal("music0", music.audio.clip.name);
		Assert.True(music.audio.isPlaying && GameObject.Find("Train/Clatter").audio.isPlaying);
		// A single touch in that corner does nothing; a second one within half a second steps to
		// the next track.
		SceneRunner.Touch(280, 60, 0, 0, TouchPhase.Began);
		SceneRunner.Run(0.5f);
		Assert.Equal(0, music.musicIndex);
		SceneRunner.Touch(280, 60, 0, 0, TouchPhase.Began);
		SceneRunner.Frame();
		Assert.Equal(1, music.musicIndex);
		Assert.Equal("music1", music.audio.clip.name);

		GameObject brake = GameObject.Find("Train/Engine/Brake");
		// Sends the button messages straight to the button, so the brake sound is checked within a
		// frame of press and release.
		GameObject.Find("Dashboard/RedButton").SendMessage("OnMouseDown");
		SceneRunner.Frame();
		Assert.True(brake.audio.isPlaying);
		GameObject.Find("Dashboard/RedButton").SendMessage("OnMouseUp");
		Assert.False(brake.audio.isPlaying);
		// Music is silent after the stop and back at 0.5 once the train has run again.
		Assert.Equal(0f, music.audio.volume);
		SceneRunner.MouseDown(GameObject.Find("Dashboard/GreenButton"), 512, 384);
		SceneRunner.Run(2.5f);
		Assert.True(GameObject.Find("Train/Engine/Puffs").audio.isPlaying);
		SceneRunner.MouseUp(GameObject.Find("Dashboard/GreenButton"));
		SceneRunner.Run(0.2f);
		Assert.Equal(0.5f, music.audio.volume);
		Assert.Equal(1f, GameObject.Find("Train/Clatter").audio.pitch);
		Assert.Equal(0.3f, GameObject.Find("Train/Clatter").audio.volume, 2);
		// After more than two minutes music is still playing.
		SceneRunner.Run(121f);
		Assert.True(music.audio.isPlaying);
	}
}

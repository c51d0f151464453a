/*
 * Builds only the few objects each check needs inside a SceneRunner scene instead of loading the
 * game. It covers the coal-out path from coalScript to SetGlobalSpeed and CoalGuiScript,
 * NotificationCenter ignoring a duplicate observer, the manta following its curve, and
 * AppAnalytics turning parameters into strings. The tests share static state such as SceneRunner,
 * NotificationCenter and FlurryAndroid.calls, which is why the assembly attribute turns off
 * parallel test runs.
 */
using System.Collections;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class NotificationAndAnalyticsTests
{
	[Fact]
	public void NoMoreCoalReachesSpeedAndSignWhichHidesAfterSixSeconds()
	{
		SceneRunner.Reset();
		SceneRunner.BeginScene();
		var pointer = new GameObject("SpeedPointer");
		pointer.AddComponent<RotatingPointer>();
		var speedGO = new GameObject("Speed");
		var speed = speedGO.AddComponent<SetGlobalSpeed>();
		speed.speedPointer = pointer;
		var signGO = new GameObject("CoalSign");
		signGO.AddComponent<GUITexture>();
		var sign = signGO.AddComponent<CoalGuiScript>();
		var coal = new GameObject("Coal").AddComponent<coalScript>();
		// Objects are created between BeginScene and EndScene so that they start together and can
		// find each other by name.
		SceneRunner.EndScene();
		SceneRunner.Run(0.1f);
		Assert.False(sign.guiTexture.enabled);

		coal.coalLeft = 0.001f;
		// One CoalReduce empties 0.001 coal; a frame later the speed has no coal and the sign is
		// up.
		coal.CoalReduce();
		SceneRunner.Frame();
		Assert.False(speed.haveCoal);
		Assert.True(sign.guiTexture.enabled);
		// The sign is still shown at 5.9 s and gone by 6.1 s, so it hides after 6 s.
		SceneRunner.Run(5.9f);
		Assert.True(sign.guiTexture.enabled);
		SceneRunner.Run(0.2f);
		Assert.False(sign.guiTexture.enabled);
	}

	[Fact]
	public void AnObserverAddedTwiceGetsEachPostOnce()
	{
		SceneRunner.Reset();
		var music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		var bg = music.AddComponent<BackgroundMusicVolume>();
		bg.musicTrack = new[] { new AudioClip("a", 1), new AudioClip("b", 1), new AudioClip("c", 1) };
		NotificationCenter.DefaultCenter().AddObserver(bg, "ChangeTrack");
		NotificationCenter.DefaultCenter().AddObserver(bg, "ChangeTrack");
		// A single post moves the track from index 0 to 1, not 2, even though bg was added twice.
		NotificationCenter.DefaultCenter().PostNotification(music.transform, "ChangeTrack");
		Assert.Equal(1, bg.musicIndex);
		Assert.Equal("b", bg.audio.clip.name);
	}

	[Fact]
	public void MantaFollowsItsCurveOverFrames()
	{
		SceneRunner.Reset();
		var manta = new GameObject("Manta").AddComponent<MantaScript>();
		SceneRunner.Run(0.5f);
		Vector3 first = manta.transform.position;
		SceneRunner.Run(2f);
		Vector3 later = manta.transform.position;
		Assert.True((later - first).magnitude > 1.5f);
		SpaceCurveValue p = manta.mantaSpline.interpolate(manta.pos);
		// The manta's x is the curve point mirrored, while z is the same.
		Assert.Equal(-p.P.x, later.x, 3);
		Assert.Equal(p.P.z, later.z, 3);
	}

	[Fact]
	public void LogEventHandsFlurryTheEventWithItsParametersAsStrings()
	{
		FlurryAndroid.calls.Clear();
		// Parameter values become strings with ToString: true gives "True" and 3 gives "3". A null
		// value stays null, and a call with no parameters records null.
		AppAnalytics.logEvent("IAP/Restore", new Hashtable { { "success", true }, { "count", 3 }, { "none", null } });
		AppAnalytics.logEvent("Controls/L");
		FlurryAndroid.Call c = FlurryAndroid.calls[0];
		Assert.Equal("IAP/Restore", c.eventName);
		Assert.Equal("True", c.parameters["success"]);
		Assert.Equal("3", c.parameters["count"]);
		Assert.Null(c.parameters["none"]);
		Assert.Equal("Controls/L", FlurryAndroid.calls[1].eventName);
		Assert.Null(FlurryAndroid.calls[1].parameters);
	}
}

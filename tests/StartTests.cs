/*
 * Checks the game's start sequence and what the store state unlocks. Shortly after load the fade
 * is still drawn and nothing has started. Later the fade is gone and both the manager and green
 * button report a started game. Junction TrackPoints_06 exits L, the restore key is stored, and
 * only attractions Unibiller marks owned come unlocked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheStartSequenceFadesInRestoresBillingAndStartsTheGameWithNothingUnlocked()
	{
		TrainMgrMain mgr = Game.Load();
		// At 3 units the fade is still drawn; the next Run(5f) brings the total to 8, the span the
		// second test runs in one call.
		SceneRunner.Run(3f);
		Assert.Contains(GUI.drawn, d => d.StartsWith("texture fade"));
		Assert.False(mgr.gameRunning);
		Assert.False(Game.Find<GreenButtonMain>("Dashboard/GreenButton").gameStarted);

		SceneRunner.Run(5f);
		Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("texture fade"));
		Assert.True(mgr.gameRunning);
		Assert.True(Game.Find<GreenButtonMain>("Dashboard/GreenButton").gameStarted);
		Assert.Equal("L", TrainMgrMain.network.getExitName((TrackJunctionOneToMany)TrainMgrMain.network.getJunction("TrackPoints_06")));
		Assert.True(PlayerPrefs.HasKey("iapRestored"));
		Assert.False(mgr.orcaCaveEnabled || mgr.yetiCaveEnabled || mgr.aquaParkEnabled);
		Assert.True(mgr.orcaCaveBillboard.activeSelf && mgr.orcaCaveGate.activeSelf);
		Assert.Contains(FlurryAndroid.calls, c => c.method == "onStartSession");
		// The intro camera ends its flight on its end point.
		Assert.Equal(GameObject.Find("Cameras/IntroEnd").transform.position, GameObject.Find("IntroCam").transform.position);
	}

	[Fact]
	public void AnItemAlreadyOwnedInTheStoreIsUnlockedAtStart()
	{
		// Unibiller and FlurryAndroid keep static state, so both are reset before yeti_cave is
		// marked owned and the scene is built.
		Unibiller.TestReset();
		FlurryAndroid.calls.Clear();
		Unibiller.TestMarkOwned("yeti_cave");
		GameScene.Build(Game.NoAdSite);
		TrainMgrMain mgr = Game.Find<TrainMgrMain>("Managers/TrainManager");
		SceneRunner.Run(8f);
		Assert.True(mgr.yetiCaveEnabled);
		Assert.False(mgr.orcaCaveEnabled);
		// An unlocked attraction hides its billboard and gate, the reverse of the locked orca cave
		// above.
		Assert.False(mgr.yetiCaveBillboard.activeSelf);
		Assert.False(mgr.yetiCaveGate.activeSelf);
	}
}

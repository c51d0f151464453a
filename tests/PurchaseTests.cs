/*
 * Tests the in-app purchase flow through the billboard ads. Tapping an ad stops the game and
 * starts an AdCamera zoom; a second tap while zoomed asks Unibiller to buy, after which the camera
 * returns and the game resumes. Unibiller's test hooks pick the outcome: purchases fail unless
 * TestCompleteNextPurchase is called, and TestFailInitialise makes billing fail at start-up.
 * Results are read from the main camera, AdCamera fields, TrainMgrMain and the IAP/Purchase
 * analytics event.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	/// <summary>
	/// Down then up with no frame between, which is a plain tap.
	/// </summary>
	static void Tap(string path) { GameObject go = GameObject.Find(path); SceneRunner.MouseDown(go, 512, 384); SceneRunner.MouseUp(go); }
	static Transform Camera() { return GameObject.Find("MainCamera").transform; }

	[Fact]
	public void AnUnpaidPurchaseFailsReturnsTheCameraAndRestartsWithNothingUnlocked()
	{
		TrainMgrMain mgr = Game.Started();
		Vector3 start = Camera().position;
		Tap("Billboards/OrcaCaveAd");
		Assert.False(mgr.gameRunning);
		// By 3.5 s the zoom has finished at adCamEnd with a 40 degree view, the close button is at
		// full size and the store icon is widened to 1.125.
		SceneRunner.Run(3.5f);
		AdCamera ad = Game.Find<AdCamera>("AdControls/OrcaCave");
		Assert.True(ad.adCamZoomed);
		Assert.Equal(ad.adCamEnd.position, Camera().position);
		Assert.Equal(40f, Camera().GetComponent<Camera>().fieldOfView, 3);
		Assert.Equal(Vector3.one, ad.adCloseGO.transform.localScale);
		Assert.Equal(new Vector3(1.125f, 1, 1), ad.appStoreIconGO.transform.localScale);

		// A tap on the ad while zoomed starts a purchase, and by default that purchase fails.
		Tap("Billboards/OrcaCaveAd");
		SceneRunner.Run(1.5f);
		Assert.Equal(iapResult.FAILED, ad.iapMgr.getResult());
		Assert.False(ad.adCamZoomed);
		Assert.Equal(Vector3.zero, ad.appStoreIconGO.transform.localScale);
		Assert.Equal(start, Camera().position);
		Assert.True(mgr.gameRunning);
		Assert.False(mgr.orcaCaveEnabled);
		Assert.True(mgr.orcaCaveGate.activeSelf && mgr.orcaCaveBillboard.activeSelf);
		FlurryAndroid.Call purchase = FlurryAndroid.calls.Single(c => c.eventName == "IAP/Purchase");
		// A failed purchase is still logged once, with purchased "False".
		Assert.Equal("False", purchase.parameters["purchased"]);
	}

	[Fact]
	public void APaidPurchaseOpensTheGateAndTheOrcaJunctionThenTakesTheExitAskedFor()
	{
		TrainMgrMain mgr = Game.Started();
		Assert.Equal("R", TrainMgrMain.network.getExitName((TrackJunctionOneToMany)TrainMgrMain.network.getJunction("TrackPoints_03")));
		Unibiller.TestCompleteNextPurchase();
		Tap("Billboards/OrcaCaveAd");
		SceneRunner.Run(2.5f);
		Tap("Billboards/OrcaCaveAd");
		SceneRunner.Run(3f);
		// Three seconds after buying, the cave is not yet enabled; 3.5 s later the gate has swung
		// to the open pose and the cave is on.
		Assert.False(mgr.orcaCaveEnabled);
		SceneRunner.Run(3.5f);
		Assert.Equal(GameObject.Find("Gates/OrcaCaveGateOpen").transform.eulerAngles, mgr.orcaCaveGate.transform.eulerAngles);
		Assert.True(mgr.orcaCaveEnabled);
		Assert.False(mgr.orcaCaveGate.activeSelf || mgr.orcaCaveBillboard.activeSelf);
		Assert.True(mgr.gameRunning);
		AdCamera ad = Game.Find<AdCamera>("AdControls/OrcaCave");
		Assert.Equal(Vector3.zero, ad.adCloseGO.transform.localScale);
		Assert.Equal(Vector3.zero, ad.appStoreIconGO.transform.localScale);
		// Once bought, the junction at the cave entrance takes L.
		Assert.Equal("L", TrainMgrMain.network.getExitName((TrackJunctionOneToMany)TrainMgrMain.network.getJunction("TrackPoints_03")));
	}

	[Fact]
	public void CloseBacksOutWithoutBuyingAndASecondAdCannotZoomMeanwhile()
	{
		TrainMgrMain mgr = Game.Started();
		Vector3 start = Camera().position;
		Tap("Billboards/OrcaCaveAd");
		SceneRunner.Run(0.5f);
		// The yeti ad is tapped while the orca zoom is under way and must not start its own zoom.
		Tap("Billboards/YetiCaveAd");
		SceneRunner.Run(2f);
		Assert.True(Game.Find<AdCamera>("AdControls/OrcaCave").adCamZoomed);
		Assert.False(Game.Find<AdCamera>("AdControls/YetiCave").adCamZoomed);

		// Taps on the ad during the way back neither buy nor start a second move.
		Tap("Billboards/OrcaCaveAd/Close");
		SceneRunner.Run(0.5f);
		Tap("Billboards/OrcaCaveAd");
		SceneRunner.Run(1f);
		Assert.False(Game.Find<AdCamera>("AdControls/OrcaCave").adCamZoomed);
		Assert.Equal(Vector3.zero, GameObject.Find("Billboards/OrcaCaveAd/Close").transform.localScale);
		Assert.Equal(start, Camera().position);
		Assert.True(mgr.gameRunning);
		Assert.DoesNotContain(FlurryAndroid.calls, c => c.eventName == "IAP/Purchase");
	}

	[Fact]
	public void BillingThatFailsToStartShowsTheQuitButtonAndTheGameNeverStarts()
	{
		// Unlike Game.Load, billing is reset and set to fail before the scene is built.
		Unibiller.TestReset();
		Unibiller.TestFailInitialise();
		GameScene.Build(Game.NoAdSite);
		TrainMgrMain mgr = Game.Find<TrainMgrMain>("Managers/TrainManager");
		SceneRunner.Run(20f);
		Assert.False(mgr.gameRunning);
		Assert.Contains(GUI.drawn, d => d.StartsWith("button Google Account Login Error!  Quit"));
		// A click at the centre of the screen hits the Quit button.
		SceneRunner.GuiClick(512, 384);
		SceneRunner.Frame();
		Assert.True(SceneRunner.QuitRequested);
	}

	[Fact]
	public void ThePlainBillboardZoomsInAndOut()
	{
		TrainMgrMain mgr = Game.Started();
		Vector3 start = Camera().position;
		Tap("Billboards/Board");
		// The plain board's zoom finishes within 1.5 s and stops the game like the ads do.
		SceneRunner.Run(1.5f);
		Billboard_Zoom zoom = Game.Find<Billboard_Zoom>("AdControls/Board");
		Assert.True(zoom.adCamZoomed);
		Assert.False(mgr.gameRunning);
		Assert.Equal(zoom.adCamEnd.position, Camera().position);
		Tap("Billboards/Board/Close");
		SceneRunner.Run(0.5f);
		// A tap during the return is ignored; the camera is back 1.1 s after close.
		Tap("Billboards/Board");
		SceneRunner.Run(0.6f);
		Assert.False(zoom.adCamZoomed);
		Assert.Equal(start, Camera().position);
		Assert.True(mgr.gameRunning);
	}
}

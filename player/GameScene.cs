// The engine's part of loading the game's scene: every object and inspector reference that the
// scripts use, named as the scripts look them up, with plain inspector values and blank
// placeholder textures and clips.
using System.Collections.Generic;
using UnityEngine;

public static class GameScene
{
	public static readonly string[] Stock = { "Engine", "CoalWagon", "PCar1", "PCar2", "PCar3", "PCar4", "PCar5", "PCar6", "PCar7", "PCar8" };

	static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
	static TrackNetwork network;

	/// <summary>Creates the object at a slash path, making missing parents; an existing one is reused.</summary>
	public static GameObject Go(string path, Vector3 position = default(Vector3))
	{
		if (made.TryGetValue(path, out GameObject found) && found) return found;
		int cut = path.LastIndexOf('/');
		var go = new GameObject(path.Substring(cut + 1));
		if (cut > 0) go.transform.parent = Go(path.Substring(0, cut)).transform;
		go.transform.position = position;
		return made[path] = go;
	}

	static Texture2D Tex(string name) { return new Texture2D(4, 4) { name = name }; }
	static Texture2D[] Texs(string name, int n) { var a = new Texture2D[n]; for (int i = 0; i < n; i++) a[i] = Tex(name + i); return a; }
	static AudioClip Clip(string name, float length = 1f) { return new AudioClip(name, length); }
	static AudioClip[] Clips(string name, int n) { var a = new AudioClip[n]; for (int i = 0; i < n; i++) a[i] = Clip(name + i); return a; }
	static Material Mat(string name) { return new Material { name = name }; }

	static T With<T>(string path, Vector3 position = default(Vector3)) where T : Component { return Go(path, position).AddComponent<T>(); }
	static T Sound<T>(string path) where T : Component { GameObject go = Go(path); go.AddComponent<AudioSource>(); return go.AddComponent<T>(); }
	static T Gui<T>(string path, Texture2D texture) where T : Component
	{
		GameObject go = Go(path);
		go.AddComponent<GUITexture>().texture = texture;
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}
	static BoxCollider Box(string path, Vector3 position, Vector3 size, bool trigger)
	{
		BoxCollider box = With<BoxCollider>(path, position);
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>The world point (the engine's x is the curve's -x) at a distance along a curve of the track.</summary>
	public static Vector3 TrackPoint(string curve, int segIx, float dist)
	{
		Vector3 p = network.getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_" + curve, segIx).getSpline().interpolate(dist).P;
		return new Vector3(-p.x, p.y, p.z);
	}

	/// <summary>Builds the scene; adSiteRoot, when given, points SignMgr at the ad site.</summary>
	public static void Build(string adSiteRoot = null)
	{
		SceneRunner.Reset();
		made.Clear();
		SceneRunner.BeginScene();

		// Managers; Debugg wakes first so TrainMgrMain.Awake sees its switches.
		With<Debugg>("Debugg");
		With<Gui_Manager>("Managers/GuiManager");
		With<AppAnalytics>("Managers/Analytics");
		With<PositionDirectionScript>("Managers/PositionDirection");
		TrainMgrMain trainMgr = With<TrainMgrMain>("Managers/TrainManager");
		trainMgr.fadeSpeed = 0.5f;
		trainMgr.fadeTexture = Tex("fade");
		IAP_Mgr iapMgr = With<IAP_Mgr>("IAP_Manager");
		SignMgr signMgr = With<SignMgr>("SignMgr");
		BuiltinVarsAT builtins = Go("SignMgr").AddComponent<BuiltinVarsAT>();
		builtins.trainMgr = trainMgr;
		signMgr.builtinVars = builtins;
		if (adSiteRoot != null) signMgr.AD_SITE_ROOT = adSiteRoot;
		trainMgr.iapMgr = iapMgr;
		trainMgr.signMgr = signMgr;

		// Track and train.
		Track track = With<Track>("Track");
		track.network = network = ScriptableObject.CreateInstance<AlpineTrainV1p4_Curves__Network>();
		Go("Track").AddComponent<TrackMaterials>().materials = new[] { Mat("bed"), Mat("rail"), Mat("rail") };
		foreach (string car in Stock) {
			Go("Train/" + car).AddComponent<MeshRenderer>();
			Go("Train/" + car + "/PivotL");
			Go("Train/" + car + "/PivotR");
			Go("Train/" + car).AddComponent<Animation>();
		}
		GameObject engine = Go("Train/Engine");
		SetGlobalSpeed speed = With<SetGlobalSpeed>("Speed");
		// The engine pitches nose-up (+z) on a climb; turned about y, this child reads a climb as -z.
		speed.objAngle = Go("Train/Engine/Incline");
		speed.objAngle.transform.localEulerAngles = new Vector3(0, 180, 0);
		GameObject speedGO = speed.gameObject;
		RotatingPointer speedPointer = With<RotatingPointer>("Dashboard/SpeedPointer");
		speedPointer.texture = Tex("needle"); speedPointer.originalSize = new Vector2(256, 256); speedPointer.offset = new Vector2(1000, 300);
		speed.speedPointer = speedPointer.gameObject;
		engine.AddComponent<Turn_Engine_Wheels>().mySpeed = speedGO;
		engine.AddComponent<ChangeEngineColour>().engineMap = Texs("engine", 3);
		Go("Train/CoalWagon").AddComponent<Turn_WagonWheels>().mySpeed = speedGO;
		for (int i = 1; i <= 8; i++) Go("Train/PCar" + i).AddComponent<Turn_PCarWheels>().mySpeed = speedGO;
		coalScript coal = With<coalScript>("Train/CoalWagon/Coal");
		LeanScript lean = With<LeanScript>("Train");
		lean.mySpeed = speedGO;
		lean.node = new Transform[10]; lean.nodePL = new Transform[10]; lean.nodePR = new Transform[10];
		lean.nodeBend = new float[9]; lean.nodeNormBend = new float[9]; lean.nodeLeftAngle = new float[9]; lean.nodeRightAngle = new float[9];
		for (int i = 0; i < 10; i++) {
			lean.node[i] = Go("Train/" + Stock[i]).transform;
			lean.nodePL[i] = Go("Train/" + Stock[i] + "/PivotL").transform;
			lean.nodePR[i] = Go("Train/" + Stock[i] + "/PivotR").transform;
		}
		// The train's collider rides on the engine; PCar1 carries its own for the junction clank.
		Box("Train/Engine/Train_collider", Vector3.zero, new Vector3(2, 2, 2), false);
		CoalTriggerScript coalTrigger = Sound<CoalTriggerScript>("Train/Engine/Train_collider");
		coalTrigger.mySpeed = speedGO; coalTrigger.coalObj = coal.gameObject; coalTrigger.sound = Clip("shovel", 2);
		coalTrigger.startVal = 0; coalTrigger.endVal = 100;
		CameraTrigger camTrigger = Go("Train/Engine/Train_collider").AddComponent<CameraTrigger>();
		Go("Train/PCar1").AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		Pcar1_Junction clank = Sound<Pcar1_Junction>("Train/PCar1");
		clank.mySpeed = speedGO; clank.myClip = Clip("clank");

		// Engine sounds and smoke.
		SmokeScript smoke = With<SmokeScript>("Train/Engine/Smoke");
		Go("Train/Engine/Smoke").AddComponent<ParticleEmitter>();
		Go("Train/Engine/Smoke").AddComponent<ParticleAnimator>();
		smoke.smoke = smoke.gameObject; smoke.mySpeed = speedGO; smoke.valStart = 5; smoke.valEnd = 30; smoke.sizeStart = 0.5f; smoke.sizeEnd = 1.5f; smoke.defaultSmoke = 2;
		PuffsScript puffs = Sound<PuffsScript>("Train/Engine/Puffs");
		puffs.mySpeed = speedGO; puffs.puffSounds = Clips("puff", 4);
		BrakeSoundScript brake = Sound<BrakeSoundScript>("Train/Engine/Brake");
		brake.myPuffSoundObj = puffs.gameObject; brake.myClip = Clip("brake");
		Go("Train/Engine/Brake").audio.clip = brake.myClip;
		ChangeChuffingPitch chuff = Sound<ChangeChuffingPitch>("Train/Engine/Chuff");
		chuff.globalSpeed = speedGO;
		Go("Train/Engine/Chuff").audio.clip = Clip("chuff");
		Go("Train/Engine/Chuff").audio.loop = true;
		Go("Train/Engine/Chuff").AddComponent<playEngineChuff>();
		Go("Train/Engine/Chuff").AddComponent<playChuffSound>();
		Sound<ChangeTrackClatterPitch>("Train/Clatter").globalSpeed = speedGO;
		BackgroundMusicVolume music = Sound<BackgroundMusicVolume>("Music");
		music.globalSpeed = speedGO; music.musicTrack = Clips("music", 3, 120);
		// Clatter and Music play on awake, as the scene's sources do.
		Go("Train/Clatter").audio.clip = Clip("clatter"); Go("Train/Clatter").audio.loop = true; Go("Train/Clatter").audio.Play();
		music.audio.clip = music.musicTrack[0]; music.audio.loop = true; music.audio.Play();
		Sound<CreakScript>("Sounds/Creak").CreakSound = Clip("creak");
		Go("Sounds/Underwater").AddComponent<AudioSource>().clip = Clip("underwater", 30);
		Go("Sounds/Underwater").audio.loop = true;
		Go("Sounds/Underwater").AddComponent<playUnderwater>();

		// Dashboard.
		GreenButtonMain go = Gui<GreenButtonMain>("Dashboard/GreenButton", Tex("green"));
		go.unLitTexture = Tex("green"); go.litTexture = Tex("greenLit"); go.speedControl = speedGO; go.coalControl = coal.gameObject; go.offset = new Vector2(450, 20);
		RedButtonMain stop = Gui<RedButtonMain>("Dashboard/RedButton", Tex("red"));
		stop.unLitTexture = Tex("red"); stop.litTexture = Tex("redLit"); stop.speedControl = speedGO; stop.offset = new Vector2(50, 20);
		ButtonMagenta reverse = Gui<ButtonMagenta>("Dashboard/MagentaButton", Tex("magenta"));
		reverse.upTexture = Tex("magentaUp"); reverse.downTexture = Tex("magentaDown"); reverse.myClip = Clip("click", 0.2f); reverse.mySpeed = speedGO;
		reverse.camRotateObj = Go("Dashboard/DirectionIcon").transform; reverse.myTrainMgr = trainMgr; reverse.offset = new Vector2(0, 20);
		ButtonLeftYellow left = Gui<ButtonLeftYellow>("Dashboard/LeftButton", Tex("yellow"));
		left.litTexture = Tex("yellowLit"); left.unlitTexture = Tex("yellow"); left.myClip = Clip("click", 0.2f); left.myTrainMgr = trainMgr; left.offset = new Vector2(300, 20);
		ButonRightYellow right = Gui<ButonRightYellow>("Dashboard/RightButton", Tex("yellow"));
		right.litTexture = Tex("yellowLit"); right.unlitTexture = Tex("yellow"); right.myClip = Clip("click", 0.2f); right.myTrainMgr = trainMgr; right.offset = new Vector2(120, 20);
		ButtonOrangeScript horn = Gui<ButtonOrangeScript>("Dashboard/HornButton", Tex("orange"));
		horn.unLitTexture = Tex("orange"); horn.litTexture = Tex("orangeLit"); horn.myClip = Clip("toot", 1.5f); horn.musicObj = music.gameObject; horn.myTrainMgr = trainMgr; horn.offset = new Vector2(450, 20);
		trainMgr.myButtonOrangeScript = horn;
		BlueButtonScript blue = Gui<BlueButtonScript>("Dashboard/BlueButton", Tex("blue"));
		blue.unLitTexture = Tex("blue"); blue.litTexture = Tex("blueLit"); blue.numbers = Texs("camera", 9); blue.myClip = Clip("click", 0.2f); blue.offset = new Vector2(700, 20);
		MiddleGuiScript middle = Gui<MiddleGuiScript>("Dashboard/Middle", Tex("middle"));
		middle.unLitTexture = Tex("middle"); middle.leftLitTexture = Tex("middleLeft"); middle.middleLitTexture = Tex("middleLit"); middle.rightLitTexture = Tex("middleRight");
		Gui<NewGuiMiddleScript>("Dashboard/Strip", Tex("strip")).middleTexture = Tex("strip");
		NewLeftGuiScript leftPanel = Gui<NewLeftGuiScript>("Dashboard/LeftPanel", Tex("leftPanel"));
		leftPanel.unLitTexture = Tex("leftPanel"); leftPanel.redLitTexture = Tex("leftRed"); leftPanel.orangeLitTexture = Tex("leftOrange"); leftPanel.bothLitTexture = Tex("leftBoth");
		NewRightGuiScript rightPanel = Gui<NewRightGuiScript>("Dashboard/RightPanel", Tex("rightPanel"));
		rightPanel.unLitTexture = Tex("rightPanel"); rightPanel.greenLitTexture = Tex("rightGreen"); rightPanel.blueLitTexture = Tex("rightBlue"); rightPanel.bothLitTexture = Tex("rightBoth"); rightPanel.offset = new Vector2(727, 0);
		Gui<CoalGuiScript>("Dashboard/NoCoalSign", Tex("noCoal"));
		Go("Dashboard/NoCoalSign").GetComponent<GUITexture>().pixelInset = new Rect(312, 284, 400, 200);
		RotatingPointer coalNeedle = With<RotatingPointer>("Dashboard/CoalPointer");
		coalNeedle.texture = Tex("needle"); coalNeedle.originalSize = new Vector2(128, 128); coalNeedle.offset = new Vector2(1800, 300);
		CoalPointerScript coalPointer = Go("Dashboard/CoalPointer").AddComponent<CoalPointerScript>();
		coalPointer.myCoal = coal.gameObject; coalPointer.xoffset = 200;
		Go("Dashboard/CoalIcon").AddComponent<MeshRenderer>();
		Go("Dashboard/CoalIcon").AddComponent<FlashIconColours>();
		TopButtonOrangeScript menu = Gui<TopButtonOrangeScript>("Dashboard/TopMenuButton", Tex("menu"));
		menu.unLitTexture = Tex("menu"); menu.litTexture = Tex("menuLit"); menu.myClip = Clip("click", 0.2f); menu.myTrainMgr = trainMgr; menu.offset = new Vector2(20, 220);
		for (int i = 2; i <= 7; i++) {
			TopButtonScript top = Gui<TopButtonScript>("Dashboard/TopButton" + i, Tex("top" + i));
			top.unLitTexture = Tex("top" + i); top.litTexture = Tex("topLit" + i); top.myClip = Clip("click", 0.2f); top.buttonIndex = i; top.offset = new Vector2(250 + 160 * (i - 2), 200);
		}
		WebGuiScript web = Gui<WebGuiScript>("Dashboard/WebGui", Tex("web"));
		web.offset = new Vector2(700, 330);
		TopGuiScript topGui = Gui<TopGuiScript>("Dashboard/TopGui", Tex("topGui"));
		topGui.topGuiTextures = Texs("topGui", 8); topGui.webGuiObj = web.gameObject; topGui.offset = new Vector2(0, 325);

		// Cameras: the main camera moves between the numbered mounts; the nodal camera is mount 3.
		var mounts = new Transform[9];
		var mountCams = new Camera[7];
		for (int i = 0; i <= 8; i++) {
			string path = i == 1 || i == 2 ? "Train/Engine/Cam" + i : i == 3 ? "NodalCamera" : "Cameras/Cam" + i;
			mounts[i] = Go(path, new Vector3(-150, 40 + i, -60)).transform;
			if (i < 7) mountCams[i] = mounts[i].gameObject.AddComponent<Camera>();
		}
		mounts[1].localPosition = new Vector3(0, 3, -8); mounts[2].localPosition = new Vector3(0, 2, 0.5f);
		NodalCameraScript nodal = mounts[3].gameObject.AddComponent<NodalCameraScript>();
		nodal.camLookAtTarget = engine.transform; nodal.nodalCamera = new Transform[16];
		for (int i = 0; i < 16; i++) nodal.nodalCamera[i] = Go("Cameras/Nodes/Node" + i, new Vector3(-20 * i, 15, -30)).transform;
		Go("Cameras/Cam4").AddComponent<Pivot_cam_script>().camLookAtTarget = engine.transform;
		Go("Cameras/Cam5").AddComponent<camera_target>().camLookAtTarget = engine.transform;
		GameObject mainCam = Go("MainCamera");
		Camera1_script caveCams = With<Camera1_script>("Cameras/CaveState");
		parent_camera parentCam = mainCam.AddComponent<parent_camera>();
		mainCam.AddComponent<Camera>();
		mainCam.AddComponent<Pan_Script>();
		parentCam.stars = Mat("stars"); parentCam.water = Mat("water"); parentCam.trainMgr = trainMgr; parentCam.cameraTransform = mainCam.transform;
		parentCam.camera0 = mountCams[0]; parentCam.camera1 = mountCams[1]; parentCam.camera2 = mountCams[2]; parentCam.camera3 = mountCams[3];
		parentCam.camera4 = mountCams[4]; parentCam.camera5 = mountCams[5]; parentCam.camera6 = mountCams[6]; parentCam.camera7 = mounts[7]; parentCam.camera8 = mounts[8];
		parentCam.cameraParents = mounts; parentCam.myGuiObj = blue.gameObject; parentCam.myCaveStateObj = caveCams.gameObject;
		blue.myCaveStateObj = caveCams.gameObject;
		caveCams.camera1Cave = mounts[6]; caveCams.camera1Follow = mounts[1]; caveCams.camTransform = mainCam.transform; caveCams.mainCam = mainCam.camera;
		caveCams.myCamIndexObj = mainCam; caveCams.cam5ZoomPos = mounts[5]; caveCams.cam5Transform = mounts[5];
		trainMgr.mainCamGO = mainCam.camera;
		Intro_Cam_Script intro = With<Intro_Cam_Script>("IntroCam");
		Go("IntroCam").AddComponent<Camera>();
		intro.introCamPositionStart = Go("Cameras/IntroStart", new Vector3(-400, 120, -300)).transform;
		intro.introCamPositionEnd = Go("Cameras/IntroEnd", new Vector3(-160, 20, -40)).transform;
		intro.camLookAtTarget = engine.transform;
		trainMgr.introCamScript = intro;

		// Scenery, regions and animals.
		Go("Scenery/Mountain").AddComponent<MeshRenderer>();
		HideMountainStuff mountain = Go("Scenery/Mountain").AddComponent<HideMountainStuff>();
		mountain.stars = parentCam.stars; mountain.water = parentCam.water;
		Go("Scenery/CaveOne").AddComponent<MeshRenderer>();
		Go("Scenery/CaveOne").AddComponent<HideCaveOne>().smoke = Go("Scenery/CaveOne/Smoke");
		Go("Scenery/CaveOne/Smoke").AddComponent<ParticleEmitter>();
		Go("Scenery/CaveOne/Lake").AddComponent<MeshRenderer>();
		Go("Scenery/CaveTwoOuter").AddComponent<MeshRenderer>();
		Go("Scenery/CaveTwoOuter").AddComponent<HideCaveTwoOuter>();
		Go("Scenery/CaveTwoInner").AddComponent<MeshRenderer>();
		Go("Scenery/CaveTwoInner").AddComponent<HideCaveTwoInner>();
		Go("Scenery/CaveTwoInner/Track5").AddComponent<MeshRenderer>();
		Go("Scenery/CaveTwoInner/Spotlight").AddComponent<Light>();
		Go("Scenery/Track4").AddComponent<MeshRenderer>();
		Go("Scenery/Track7Outer").AddComponent<HideTrack7Outer>();
		Go("Scenery/AquaMain").AddComponent<MeshRenderer>();
		Go("Scenery/AquaMain").AddComponent<HideAqua>();
		Go("Scenery/AquaMid").AddComponent<MeshRenderer>();
		Go("Scenery/AquaMid").AddComponent<HideAquaMid>();
		Go("Scenery/Caustics").AddComponent<causticScript>();
		Go("Scenery/Yeti").AddComponent<SkinnedMeshRenderer>();
		Go("Scenery/Yeti").AddComponent<HideYeti>();
		YetiTalkScript yetiTalk = Sound<YetiTalkScript>("Scenery/Yeti/Voice");
		yetiTalk.Sound = Clips("yeti", 6);
		Sound<YetiEchoScript>("Scenery/Yeti/Echo").myYetiSound = Clip("yetiEcho");
		Go("Scenery/Snowman").AddComponent<Animation>();
		Go("Scenery/Snowman").AddComponent<SnowmanScript>();
		caveCams.mySnowmanObj = Go("Scenery/Snowman");
		Go("Scenery/Windmill").AddComponent<Animator>();
		SetAnimSpeed windmill = Go("Scenery/Windmill").AddComponent<SetAnimSpeed>();
		windmill.mySpeed = speedGO; windmill.anim = Go("Scenery/Windmill").GetComponent<Animator>();
		Go("Scenery/CaveTwoInner/SealA").AddComponent<Animation>();
		Go("Scenery/CaveTwoInner/SealA").AddComponent<SealAnimScriptA>();
		Go("Scenery/CaveTwoInner/SealB").AddComponent<Animation>();
		Go("Scenery/CaveTwoInner/SealB").AddComponent<SealAnimScriptB>();
		Sound<SealAudioScript>("Scenery/CaveTwoInner/SealVoice").Sound = Clip("seal");
		Go("Marine/Manta").AddComponent<SkinnedMeshRenderer>();
		Go("Marine/Manta").AddComponent<MantaScript>();
		Go("Marine/Shark").AddComponent<SkinnedMeshRenderer>();
		Go("Marine/Shark").AddComponent<SharkScript>();
		Go("Penguins/PenguinA").AddComponent<PenguinScript>().whichSpline = 1;
		Go("Penguins/PenguinB").AddComponent<PenguinScript>().whichSpline = 2;
		OrcaScript orca = Sound<OrcaScript>("Scenery/CaveOne/Orca");
		Go("Scenery/CaveOne/Orca").AddComponent<Animation>();
		orca.Sound = Clip("orcaSplash");
		Go("Scenery/CaveOne/Orca/Body").AddComponent<MeshRenderer>();
		OrcaSongs orcaSongs = Sound<OrcaSongs>("Marine/OrcaSinger");
		Go("Marine/OrcaSinger").AddComponent<Animation>();
		orcaSongs.Sound = Clips("orcaSong", 5);
		Sound<OrcaBabySong>("Marine/OrcaBaby").Sound = Clips("orcaBaby", 5);
		Sound<marineSoundScript>("Marine/Whale").whaleSounds = Clips("whale", 3);
		Go("Marine/Whale").AddComponent<SkinnedMeshRenderer>();
		TestButtonScript testPanel = With<TestButtonScript>("TestPanel");
		testPanel.causticObj = Go("Scenery/Caustics"); testPanel.penguinObj = Go("Penguins"); testPanel.caustics = true; testPanel.animals = true;
		parentCam.myCausticProjector = Go("Scenery/Caustics");
		camTrigger.myNodalCameraIndexObj = nodal.gameObject; camTrigger.myOrcaObj = orca.gameObject; camTrigger.myOrcaBodyObj = Go("Scenery/CaveOne/Orca/Body");
		camTrigger.mySeaLionObj = Go("Scenery/CaveTwoInner/SealA"); camTrigger.mySeaLionObjB = Go("Scenery/CaveTwoInner/SealB"); camTrigger.myYetiObj = Go("Scenery/Yeti");
		camTrigger.mycave1Obj = Go("Scenery/CaveOne"); camTrigger.myLakeObj = Go("Scenery/CaveOne/Lake"); camTrigger.myBracesObj = Go("Scenery/Track4");
		camTrigger.myCave2InnerObj = Go("Scenery/CaveTwoInner"); camTrigger.myTrack5Obj = Go("Scenery/CaveTwoInner/Track5"); camTrigger.myTrack4Obj = Go("Scenery/Track4");
		camTrigger.myCave2OuterObj = Go("Scenery/CaveTwoOuter"); camTrigger.myTrack5Outer2Obj = Go("Scenery/Track7Outer"); camTrigger.mySpotLightObj = Go("Scenery/CaveTwoInner/Spotlight");
		camTrigger.mainCamGO = mainCam;
		VisibilityMgr vis = With<VisibilityMgr>("VisibilityMgr");
		vis.stars = parentCam.stars; vis.water = parentCam.water; vis.MountainGO = Go("Scenery/Mountain"); vis.marineAnimalsGO = Go("Marine");
		vis.aquaMidGO = Go("Scenery/AquaMid"); vis.aquaMainGO = Go("Scenery/AquaMain"); vis.caveTwoInnerGO = Go("Scenery/CaveTwoInner");
		vis.caveTwoOuterGO = Go("Scenery/CaveTwoOuter"); vis.yetiGO = Go("Scenery/Yeti"); vis.billboardsGO = Go("Billboards");

		// Track-side triggers, at their places on the layout.
		Box("Triggers/CoalTrigger", TrackPoint("1Shape", 1, 250), new Vector3(12, 6, 12), true);
		Box("Triggers/CreakTrigger", TrackPoint("1Shape", 2, 450), new Vector3(6, 6, 6), true);
		Box("Triggers/Junction_Trigger", TrackPoint("1Shape", 0, 200), new Vector3(4, 4, 4), true);
		Box("Triggers/YetiTrigger", TrackPoint("Shape5", 2, 150), new Vector3(6, 6, 6), true);
		Box("Triggers/OrcaTrigger", TrackPoint("Shape3", 0, 60), new Vector3(6, 6, 6), true);
		// Each nodal camera's trigger stands 10 past its track trigger (TrainMgrMain.NodalCamNUp), so
		// in reverse the engine at the rear meets it before PCar4 reaches the Down trigger there.
		Box("Triggers/Nodal_cam1_start", TrackPoint("1Shape", 4, 754.5f), new Vector3(4, 4, 4), true);
		Box("Triggers/Nodal_cam2_start", TrackPoint("1Shape", 5, 835), new Vector3(4, 4, 4), true);
		Box("Triggers/Nodal_cam3_start", TrackPoint("1Shape", 1, 300), new Vector3(4, 4, 4), true);
		Box("Triggers/Nodal_cam5_start", TrackPoint("1Shape", 1, 405), new Vector3(4, 4, 4), true);
		Box("Triggers/Nodal_cam6_start", TrackPoint("1Shape", 2, 510), new Vector3(4, 4, 4), true);
		Box("Triggers/Nodal_cam7_start", TrackPoint("1Shape", 2, 566), new Vector3(4, 4, 4), true);
		Box("Triggers/Nodal_cam8_start", TrackPoint("1Shape", 3, 641), new Vector3(4, 4, 4), true);
		Box("Triggers/Nodal_cam9_start", TrackPoint("Shape3", 0, 57), new Vector3(4, 4, 4), true);
		Box("Triggers/TunnelTrigger", TrackPoint("1Shape", 3, 680), new Vector3(6, 6, 6), true);
		TriggerEnterTunnel tunnel = Sound<TriggerEnterTunnel>("Triggers/TunnelTrigger");
		tunnel.Sound = Clip("tunnel"); tunnel.smoke = smoke.gameObject;
		Box("Triggers/SplashTrigger", TrackPoint("Shape7", 0, 60), new Vector3(6, 6, 6), true);
		Splash_trigger_script splash = Go("Triggers/SplashTrigger").AddComponent<Splash_trigger_script>();
		splash.mySplashParticles = Go("Effects/Splash"); splash.mySurfaceSplashParticles = Go("Effects/SurfaceSplash");
		Go("Effects/Splash").AddComponent<ParticleEmitter>().emit = false;
		Go("Effects/SurfaceSplash").AddComponent<ParticleEmitter>().emit = false;

		// Billboards: the store setting, the three cave ads with their gates, a plain billboard, and
		// the billboard prefab that the ad site's bbs.json names by path.
		With<BillboardMgr>("Billboards").store = storeName.GooglePlay;
		string[] ads = { "orca_cave", "yeti_cave", "aqua_park" };
		string[] adNames = { "OrcaCave", "YetiCave", "AquaPark" };
		var adGOs = new GameObject[3];
		var gates = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			Vector3 at = TrackPoint("1Shape", i == 0 ? 0 : i == 1 ? 2 : 4, i == 0 ? 190 : i == 1 ? 590 : 790) + new Vector3(0, 6, -8);
			string ad = "Billboards/" + adNames[i] + "Ad";
			adGOs[i] = Go(ad, at);
			Box(ad, at, new Vector3(8, 5, 1), false);
			AdText text = Go(ad + "/AdText").AddComponent<AdText>();
			Go(ad + "/AdText").AddComponent<MeshRenderer>();
			text.BillboardGO = Go("Billboards"); text.myText = new[] { "Buy" };
			AppStoreIconScript icon = Go(ad + "/AppStoreIcon").AddComponent<AppStoreIconScript>();
			Go(ad + "/AppStoreIcon").AddComponent<MeshRenderer>();
			icon.BillboardGO = Go("Billboards"); icon.textures = Texs("store", 2);
			Go(ad + "/AppStoreIcon").transform.localScale = Vector3.zero;
			GameObject close = Go(ad + "/Close", at + new Vector3(3, 2, 0));
			close.transform.localScale = Vector3.zero;
			Box(ad + "/Close", at + new Vector3(3, 2, 0), new Vector3(1, 1, 1), false);
			AdClose adClose = Sound<AdClose>(ad + "/Close");
			adClose.clickSound = Clip("click", 0.2f);
			gates[i] = Go("Gates/" + adNames[i] + "Gate", at + new Vector3(0, -6, 4));
			Go("Gates/" + adNames[i] + "GateOpen", at + new Vector3(0, -6, 4)).transform.eulerAngles = new Vector3(0, 90, 0);
			AdCamera control = Sound<AdCamera>("AdControls/" + adNames[i]);
			control.trainMgr = trainMgr; control.adCloseGO = close; control.startScale = Vector3.zero; control.endScale = Vector3.one; control.appStoreIconScale = Vector3.one;
			control.adCamEnd = Go("AdControls/" + adNames[i] + "/CamEnd", at + new Vector3(0, 0, -6)).transform;
			control.mainCam = mainCam.transform; control.mainCamGO = mainCam; control.camStartGO = Go("AdControls/" + adNames[i] + "/CamStart"); control.camEndGO = control.adCamEnd.gameObject;
			control.camEndFOV = 40; control.mySpeedGO = speedGO; control.IAPName = ads[i]; control.IAP_ManagerGO = iapMgr.gameObject;
			control.gateGO = gates[i]; control.gateOpenTR = Go("Gates/" + adNames[i] + "GateOpen").transform; control.myGateSound = Clip("gate", 4.5f); control.zoomSound = Clip("zoom");
			control.appStoreIconGO = Go(ad + "/AppStoreIcon"); control.BillboardGO = Go("Billboards");
			adClose.adControlGO = control.gameObject;
			Go(ad).AddComponent<AdClicker>().adControlGO = control.gameObject;
		}
		trainMgr.orcaCaveBillboard = adGOs[0]; trainMgr.yetiCaveBillboard = adGOs[1]; trainMgr.aquaParkBillboard = adGOs[2];
		trainMgr.orcaCaveGate = gates[0]; trainMgr.yetiCaveGate = gates[1]; trainMgr.aquaParkGate = gates[2];

		Vector3 bbAt = TrackPoint("1Shape", 1, 300) + new Vector3(0, 8, -10);
		Box("Billboards/Board", bbAt, new Vector3(8, 5, 1), false);
		Billboard_Zoom zoom = Sound<Billboard_Zoom>("AdControls/Board");
		GameObject bbClose = Go("Billboards/Board/Close", bbAt + new Vector3(3, 2, 0));
		bbClose.transform.localScale = Vector3.zero;
		Box("Billboards/Board/Close", bbAt + new Vector3(3, 2, 0), Vector3.one, false);
		BB_Close bbCloser = Sound<BB_Close>("Billboards/Board/Close");
		bbCloser.clickSound = Clip("click", 0.2f); bbCloser.adControlGO = zoom.gameObject;
		zoom.trainMgr = trainMgr; zoom.adCloseGO = bbClose; zoom.startScale = Vector3.zero; zoom.endScale = Vector3.one;
		zoom.adCamEnd = Go("AdControls/Board/CamEnd", bbAt + new Vector3(0, 0, -6)).transform; zoom.mainCam = mainCam.transform; zoom.mainCamGO = mainCam;
		zoom.zoomSound = Clip("zoom"); zoom.camStartGO = Go("AdControls/Board/CamStart"); zoom.camEndGO = zoom.adCamEnd.gameObject; zoom.camEndFOV = 40;
		zoom.IAP_ManagerGO = iapMgr.gameObject; zoom.mySpeedGO = speedGO;
		Go("Billboards/Board").AddComponent<BillboardClicker>().adControlGO = zoom.gameObject;

		BillboardCtrl prefab = With<BillboardCtrl>("Prefabs/Billboard", new Vector3(0, -1000, 0));
		prefab.materialScript = Go("Prefabs/Billboard").AddComponent<BillboardMaterial>();
		prefab.materialScript.frontRenderer = Go("Prefabs/Billboard/Front").AddComponent<MeshRenderer>();
		prefab.materialScript.backRenderer = Go("Prefabs/Billboard/Back").AddComponent<MeshRenderer>();

		SceneRunner.EndScene();
	}

	static AudioClip[] Clips(string name, int n, float length) { var a = Clips(name, n); foreach (AudioClip c in a) c.length = length; return a; }
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Owns the train, its stock and all track triggers as statics, so only one instance per scene is
/// expected; a second Awake would overwrite them all.
/// </summary>
public class TrainMgrMain : MonoBehaviour {
	static public AlpineTrainNetwork network;   // Network of segments that train operates on
	
	// Train Stock
	static public RollingStock Engine;
	static public RollingStock CoalWagon;
	static public RollingStock PCar1;
	static public RollingStock PCar2;
	static public RollingStock PCar3;
	static public RollingStock PCar4;
	static public RollingStock PCar5;
	static public RollingStock PCar6;
	static public RollingStock PCar7;
	static public RollingStock PCar8; 
	
	// Track Triggers
	static public TrackTrigger intoCave1;						// Entering first cave
	static public TrackTrigger outOfCave1;						// Exiting first cave
	static public TrackTrigger intoCave2;						// Entering second cave
	static public TrackTrigger outOfCave2;						// Exiting second cave
	static public TrackTrigger cave2ApproachA;					// Camera debug
	static public TrackTrigger cave2AwayA;						// Camera debug
	static public TrackTrigger cave2ApproachB;					// Camera debug
	static public TrackTrigger cave2AwayB;						// Camera debug
	static public TrackTrigger cave2Cam6InA;					// Camera debug
	static public TrackTrigger cave2Cam6InB;					// Camera debug
	static public TrackTrigger cave2Cam6OutA;					// Camera debug
	static public TrackTrigger cave2Cam6OutB;					// Camera debug
	static public TrackTrigger cave2Cam10InA;					// Camera debug
	static public TrackTrigger cave2Cam10InB;					// Camera debug
	static public TrackTrigger cave2Cam10OutA;					// Camera debug
	static public TrackTrigger cave2Cam10OutB;					// Camera debug
	static public TrackTrigger intoAqua;                        // Entering Aqua
	static public TrackTrigger outOfAqua;                       // Exiting Aqua
	static public TrackTrigger intoCrystal;                     // Entering Crystal Cave
	static public TrackTrigger outOfCrystal;                    // Exiting Crystal Cave
	static public TrackTrigger leavingAquaTrack;				// First fork in aqua
	static public TrackTrigger enteringAquaTrack;				// Last fork in aqua
	static public TrackTrigger enterAquaCam15;					// Triggers camera to zoom
	static public TrackTrigger exitAquaCam15;					// Triggers camera to zoom
	static public TrackTrigger enterAquaCam16;					// Triggers camera to zoom
	static public TrackTrigger exitAquaCam16;					// Triggers camera to zoom
	static public TrackTrigger approachingTubes;				// Triggers camera to swing left
	static public TrackTrigger leavingTubes;					// Triggers camera to straighten up
	static public TrackTrigger NodalCam1Up;						// Turn on cam 1 if train not already over right rail
	static public TrackTrigger NodalCam1Down;					// Turn OFF cam 1 if train not already over left rail
	static public TrackTrigger NodalCam1DownA;					// Turn OFF cam 1 if train not already over left rail
	static public TrackTrigger NodalCam2UpA;					// Turn on cam 1 on valley 1 floor
	static public TrackTrigger NodalCam2UpB;					// Turn on cam 1 on valley 2 floor
	static public TrackTrigger NodalCam2Down;					// Turn OFF cam 1 if train not already over left rail
	static public TrackTrigger NodalCam4Up;						// Turn on cam 4 if train not already over right rail
	static public TrackTrigger NodalCam4Down;					// Turn off cam 4 if train not already over left rail
	static public TrackTrigger NodalCam5Up;						// Turn on cam 5 if train not already over right rail
	static public TrackTrigger NodalCam5Down;					// Turn off cam 5 if train not already over left rail
	static public TrackTrigger NodalCam6Up;						// Ends up being cam 7, explores a new cave
	static public TrackTrigger NodalCam6Down;					// ""
	static public TrackTrigger NodalCam7Up;						// Turn on cam 7 for another view of the cave
	static public TrackTrigger NodalCam7Down;					// Again, turn off cam 7 for another view of the cave
	static public TrackTrigger NodalCam8Up;						// Cam 9 checks the bottom of the long wide cave out
	static public TrackTrigger NodalCam8DownA;					// Turn off cam 9
	static public TrackTrigger NodalCam8DownB;					// Turn off cam 9
	static public TrackTrigger NodalCam9Up;						// Cam 8 watches us crossing the bridge
	
	// Interface objects
	static public Train train;
	static public RollingStock[] trainStock;					// Array of train stock
	
	public IAP_Mgr iapMgr;
	public SignMgr signMgr;
	public Intro_Cam_Script introCamScript;
	public Camera mainCamGO;
	public ButtonOrangeScript myButtonOrangeScript;
	
	// Cave billboards
	public GameObject orcaCaveBillboard;
	public GameObject yetiCaveBillboard;
	public GameObject aquaParkBillboard;
	
	// References to track gates and conditional triggers for making sure than when a region is accessible, the trigger is active
	public GameObject orcaCaveGate;								// Reference to orca cave gate game object
	public GameObject yetiCaveGate;								// Reference to yeti cave gate game object
	public GameObject aquaParkGate;								// Reference to aqua park gate game object
	public bool orcaCaveEnabled=false;							// Flag gets flipped and the gate trigger is disabled for good
	public bool yetiCaveEnabled=false;							// ""
	public bool aquaParkEnabled=false;							// Turned on when the player buys the aqua park pack
	public bool freeMode=false;									// Cleared when a region is purchased
	public bool gameRunning=false;								// Set by StartedGame and StoppedGame
	
	// Fade overlay settings
	public float fadeSpeed = 0.01f;
	public int drawDepth = -1000;
	
	/// <summary>
	/// Negative value makes the alpha fall when added in OnGUI, so Start resets it to -1 before the
	/// fade begins.
	/// </summary>
	public float fadeDir = -1;

	// Overlay effect vars.
	private bool _startedFadeSequence = false;
	private bool _doneFadeSequence = false;
	private float _alpha;
	public Color startColor;
	public Texture2D fadeTexture;								// Normally a black texture that will fade from visible to transparent

	// Draws the fade-in overlay
	public void OnGUI(){
		
		// Once alpha reaches zero the overlay stops drawing for good, since nothing shown raises
		// it again.
		if (_alpha <= 0)	{
			_doneFadeSequence=true;
			return;	
		}

		if (_startedFadeSequence) //waits until the game actually starts
		{
			// With fadeDir at -1 this line takes fadeSpeed * deltaTime off the alpha, so the
			// overlay fades out.
			_alpha += fadeDir * fadeSpeed * Time.deltaTime; 
		}

		// Clamped so GUI.color never gets an alpha outside 0..1.
		_alpha = Mathf.Clamp01(_alpha);
		Color newA = GUI.color;
		newA.a = _alpha;
		GUI.color = newA;
		// Drawn at the most negative depth of these GUI calls so the overlay sits in front of
		// other OnGUI output.
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), fadeTexture );
	}
	public void setSceenAlpha(float alpha){
	}
	


	// Use this for initialization
	public IEnumerator  Start (){
		// Delays the fade for a second so the first frames stay covered by the overlay.
		yield return new WaitForSeconds(1.0f);
		
		// This is ok to just turn it on and leave it alone...
		startColor = Color.white; // You can also just set start color in Inspector
		startColor.a = 0.0f;
		fadeDir = -1; // Fade IN
		// Alpha starts at fully opaque; before this runs _alpha is 0, so OnGUI draws nothing for
		// that first second.
		_alpha = 1;
		_doneFadeSequence=false;
		_startedFadeSequence=true;	// Game loop will wait until the fade in of the overlay is complete before starting
		
		AppAnalytics.init();
		AddAnalyticsListeners();
		yield return StartCoroutine(iapMgr.initIAP());
		foreach (string iapName in new string[]{"orca_cave", "yeti_cave", "aqua_park"})
			if (iapMgr.isPurchased(iapName))
				enablePurchase(iapName);
		StartCoroutine(signMgr.initAds());
		StartCoroutine(signMgr.adService());
		if (!Debugg._noIntro)
			yield return StartCoroutine(introCamScript.StartSeqence(4.0f));
		while (!_doneFadeSequence)
			yield return null;
		NotificationCenter.DefaultCenter().PostNotification(this, "StartedGame");
	}
	
	public void Update(){
	}
	
	// Called when a region is purchased
	public void enablePurchase(string iapName){
		// Any purchase leaves free mode, even an unknown name that matches none of the branches
		// below.
		freeMode=false;
		
		// Names must match the in-app product ids exactly; an unknown name changes only freeMode.
		if (iapName == "orca_cave") {	
			orcaCaveEnabled = true;
			orcaCaveBillboard.SetActive(false);
			orcaCaveGate.SetActive(false);
		} else if (iapName == "yeti_cave") {
			yetiCaveEnabled = true;
			yetiCaveBillboard.SetActive(false);
			yetiCaveGate.SetActive(false);
		} else if (iapName == "aqua_park"){
			aquaParkEnabled = true;
			aquaParkBillboard.SetActive(false);
			aquaParkGate.SetActive(false);
		}
	}
	
	// Containers, Materials and objects are already initialized at this point
	public void  Awake (){
		
		// Needs a root object named "Track" holding a Track whose network is an
		// AlpineTrainNetwork, or Awake throws here.
		network = (AlpineTrainNetwork)GameObject.Find("/Track").GetComponent<Track>().network;
		// Each path must name an existing object under /Train; the array below fixes the order of
		// the stock, engine first.
		Engine = new RollingStock("/Train/Engine", true, 1.2f);
		CoalWagon = new RollingStock("/Train/CoalWagon", true, 1.2f);
		PCar1 = new RollingStock("/Train/PCar1", true, 1.2f);
		PCar2 = new RollingStock("/Train/PCar2", true, 1.2f);
		PCar3 = new RollingStock("/Train/PCar3", true, 1.2f);
		PCar4 = new RollingStock("/Train/PCar4", true, 1.2f);
		PCar5 = new RollingStock("/Train/PCar5", true, 1.2f);
		PCar6 = new RollingStock("/Train/PCar6", true, 1.2f);
		PCar7 = new RollingStock("/Train/PCar7", true, 1.2f);
		PCar8 = new RollingStock("/Train/PCar8", true, 1.2f); 
		trainStock = new RollingStock[]{Engine, CoalWagon, PCar1, PCar2, PCar3, PCar4, PCar5, PCar6, PCar7, PCar8};
		
		if (Debugg._testPositionStart) {
			// The segment name and offset pick the start spot; the test start uses offset 35 on
			// another curve.
			train = new Train(trainStock, new SegmentPosition(network.getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_Shape3", 0), 35f, true));	
		} else { 
			train = new Train(trainStock, new SegmentPosition(network.getSegmentByIx("AlpineTrainV1p4_Curves__curve_track_1Shape", 0), 137.6946f, true));
		}
		
		// Each observed name must match a public method on this class, which the notification
		// center calls on a post.
		NotificationCenter.DefaultCenter().AddObserver(this, "SwitchPointsRight");
		NotificationCenter.DefaultCenter().AddObserver(this, "SwitchPointsLeft");
		NotificationCenter.DefaultCenter().AddObserver(this, "SetDirectionBackward");
		NotificationCenter.DefaultCenter().AddObserver(this, "SetDirectionForward");
		NotificationCenter.DefaultCenter().AddObserver(this, "StartedGame");
		NotificationCenter.DefaultCenter().AddObserver(this, "StoppedGame");
		
		// Track triggers
		intoCave1 = new TrackTrigger(network.getSegPos("SP_intoCave1"), Engine);
		outOfCave1 = new TrackTrigger(network.getSegPos("SP_outOfCave1"), Engine);
		intoCave2 = new TrackTrigger(network.getSegPos("SP_intoCave2"), Engine);
		outOfCave2 = new TrackTrigger(network.getSegPos("SP_outOfCave2"), Engine);
		// Camera debug triggers
		cave2ApproachA = new TrackTrigger(network.getSegPos("SP_cave2ApproachA"), Engine);
		cave2AwayA= new TrackTrigger(network.getSegPos("SP_cave2AwayA"), Engine);
		cave2ApproachB = new TrackTrigger(network.getSegPos("SP_cave2ApproachB"), Engine);
		cave2AwayB= new TrackTrigger(network.getSegPos("SP_cave2AwayB"), Engine);
		cave2Cam6InA = new TrackTrigger(network.getSegPos("SP_cave2Cam6InA"), Engine);
		cave2Cam6OutA = new TrackTrigger(network.getSegPos("SP_cave2Cam6OutA"), Engine);
		cave2Cam6InB = new TrackTrigger(network.getSegPos("SP_cave2Cam6InB"), Engine);
		cave2Cam6OutB = new TrackTrigger(network.getSegPos("SP_cave2Cam6OutB"), Engine);
		cave2Cam10InA = new TrackTrigger(network.getSegPos("SP_cave2Cam10InA"), Engine);
		cave2Cam10OutA = new TrackTrigger(network.getSegPos("SP_cave2Cam10OutA"), Engine);
		cave2Cam10InB = new TrackTrigger(network.getSegPos("SP_cave2Cam10InB"), Engine);
		cave2Cam10OutB = new TrackTrigger(network.getSegPos("SP_cave2Cam10OutB"), Engine);
		
		intoAqua = new TrackTrigger(network.getSegPos("SP_intoAqua"), Engine);
		outOfAqua = new TrackTrigger(network.getSegPos("SP_outOfAqua"), Engine);
		
		// Crystal, camera and nodal triggers follow PCar4, a car in the middle of the ten, so
		// views change when the train's middle passes.
		intoCrystal = new TrackTrigger(network.getSegPos("SP_intoCrystal"), PCar4);
		outOfCrystal = new TrackTrigger(network.getSegPos("SP_outOfCrystal"), PCar4);
		
		enteringAquaTrack = new TrackTrigger(network.getSegPos("SP_enteringAquaTrack"), Engine);
		leavingAquaTrack = new TrackTrigger(network.getSegPos("SP_leavingAquaTrack"), Engine);
		
		enterAquaCam15 = new TrackTrigger(network.getSegPos("SP_enterAquaCam15"), PCar4);
		exitAquaCam15 = new TrackTrigger(network.getSegPos("SP_exitAquaCam15"), PCar4);
		
		enterAquaCam16 = new TrackTrigger(network.getSegPos("SP_enterAquaCam16"), PCar4);
		exitAquaCam16 = new TrackTrigger(network.getSegPos("SP_exitAquaCam16"), PCar4);
		
		approachingTubes = new TrackTrigger(network.getSegPos("SP_approachingTubes"), PCar4);
		leavingTubes = new TrackTrigger(network.getSegPos("SP_leavingTubes"), PCar4);
		
		NodalCam1Up = new TrackTrigger(network.getSegPos("NodalCam1Up"), PCar4);
		NodalCam1Down = new TrackTrigger(network.getSegPos("NodalCam1Down"), PCar4);
		NodalCam1DownA = new TrackTrigger(network.getSegPos("NodalCam1DownA"), PCar4);
		
		NodalCam2UpA = new TrackTrigger(network.getSegPos("NodalCam2UpA"), PCar4);
		NodalCam2UpB = new TrackTrigger(network.getSegPos("NodalCam2UpB"), PCar4);
		NodalCam2Down = new TrackTrigger(network.getSegPos("NodalCam2Down"), PCar4);
		
		NodalCam4Up = new TrackTrigger(network.getSegPos("NodalCam4Up"), PCar4);
		NodalCam4Down = new TrackTrigger(network.getSegPos("NodalCam4Down"), PCar4);
	
		NodalCam5Up = new TrackTrigger(network.getSegPos("NodalCam5Up"), PCar4);
		NodalCam5Down = new TrackTrigger(network.getSegPos("NodalCam5Down"), PCar4);
	
		NodalCam6Up = new TrackTrigger(network.getSegPos("NodalCam6Up"), PCar4);
		NodalCam6Down = new TrackTrigger(network.getSegPos("NodalCam6Down"), PCar4);
		
		NodalCam7Up = new TrackTrigger(network.getSegPos("NodalCam7Up"), PCar4);
		NodalCam7Down = new TrackTrigger(network.getSegPos("NodalCam7Down"), PCar4);
		
		NodalCam8Up = new TrackTrigger(network.getSegPos("NodalCam8Up"), PCar4);
		NodalCam8DownA = new TrackTrigger(network.getSegPos("NodalCam8DownA"), PCar4);
		NodalCam8DownB = new TrackTrigger(network.getSegPos("NodalCam8DownB"), PCar4);
		
		NodalCam9Up = new TrackTrigger(network.getSegPos("NodalCam9Up"), PCar4);
		
	}

	public void SwitchPointsLeft() {
		network.setExitName("L");
		AppAnalytics.logEvent("Controls/L");
	}

	public void SwitchPointsRight() {
		network.setExitName("R");
		AppAnalytics.logEvent("Controls/R");
	}

	public void SetDirectionBackward() {
		train.setDirection(false);
		AppAnalytics.logEvent("Controls/B");
	}

	public void SetDirectionForward() {
		train.setDirection(true);
		AppAnalytics.logEvent("Controls/F");
	}
	
	// Sent when the game starts
	public void StartedGame() {
		gameRunning=true;
	}
	
	// Sent when the game stops
	public void StoppedGame() {
		gameRunning=false;
	}
	

	// Here we add observers to notify us when a trigger in the game has fired

	public void AddAnalyticsListeners()	{
		NotificationCenter.DefaultCenter().AddObserver(this, "EnteringCave1");
		NotificationCenter.DefaultCenter().AddObserver(this, "ExitingCave1");
		NotificationCenter.DefaultCenter().AddObserver(this, "EnteringCave2");
		NotificationCenter.DefaultCenter().AddObserver(this, "ExitingCave2");
        NotificationCenter.DefaultCenter().AddObserver(this, "EnteringCrystalCave");
        NotificationCenter.DefaultCenter().AddObserver(this, "ExitingCrystalCave");
		NotificationCenter.DefaultCenter().AddObserver(this, "NoMoreCoal");
		NotificationCenter.DefaultCenter().AddObserver(this, "SlideWebGui");
		NotificationCenter.DefaultCenter().AddObserver(this, "HornButtonPressed");
		NotificationCenter.DefaultCenter().AddObserver(this, "CyanPress");
		NotificationCenter.DefaultCenter().AddObserver(this, "OptionButtonPressed");
		NotificationCenter.DefaultCenter().AddObserver(this, "TopButtonPressed");
	}

	public void EnteringCave1()	{
		// Timed event; the matching exit handler ends it by the same name, so both strings must
		// stay equal.
		AppAnalytics.logEvent("EnterRegion/Cave1", true);
	}
	
	public void ExitingCave1() {
		AppAnalytics.endTimedEvent("EnterRegion/Cave1");
	}

	public void EnteringCave2() {
		AppAnalytics.logEvent("EnterRegion/Cave2", true);
	}

	public void ExitingCave2() {
		AppAnalytics.endTimedEvent("EnterRegion/Cave2");
	}

    public void EnteringCrystalCave()
    {
        AppAnalytics.logEvent("EnterRegion/CrystalCave", true);
    }

    public void ExitingCrystalCave()
    {
        AppAnalytics.endTimedEvent("EnterRegion/CrystalCave");
    }

	public void NoMoreCoal() {
		AppAnalytics.logEvent("Game/NoMoreCoal");
	}

	public void SlideWebGui() {
		AppAnalytics.logEvent("Controls/SlideWebGui");
	}

	public void HornButtonPressed()	{
		AppAnalytics.logEvent("Controls/HornButtonPressed");
	}

	public void OptionButtonPressed()	{
		AppAnalytics.logEvent("Controls/OptionButtonPressed");
	}

	public void CyanPress()	{
		// we can get a rough idea of how the train tends to be driven by counting the number of links moved using cyan button
		AppAnalytics.logEvent("Controls/CyanPress");
	}

	/// <summary>
	/// Expects note.data to be set; a null data would throw on ToString.
	/// </summary>
	public void TopButtonPressed(Notification note)
	{
		string eventName = "Controls/TopButtonPressed";
		// A Boo hash is used as the Hashtable handed to the analytics call.
		Hashtable parameters = new Boo.Lang.Hash();
		parameters.Add("index", note.data.ToString());
		AppAnalytics.logEvent(eventName, parameters);
	}
	
	// Invoke to move a specific distance while testing
	static public void moveTrain(float dist){
		train.move(dist);
	}

	public void Main (){

	}
}

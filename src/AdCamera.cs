/*
 * Runs an in-game purchase offer as a two-tap camera sequence. The first tap on the ad stops the
 * game and saves the main camera's pose and field of view in camStartGO and camStartFOV. It then
 * flies the camera to adCamEnd and pops up the close and store buttons. A second tap buys through
 * IAP_Mgr, opens the gate if the purchase went through, flies the camera back and restarts play,
 * while IAP_AdClose returns without buying. MoveCam and OpenCaveDoor start iTween animations, then
 * poll fields that iTween completion callbacks set, and iapMgr.makingIAP, adCamZoomed and
 * makingIAPinner keep a second sequence from starting while one runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AdCamera : MonoBehaviour {
	public TrainMgrMain trainMgr;
	public GameObject adCloseGO;
	
	public Vector3 	startScale;
	public Vector3 	endScale;
	public Vector3 	appStoreIconScale;
	
	public Transform	adCamEnd;
	public Transform 	mainCam;
	public GameObject	mainCamGO;
	public parent_camera parentCam;
	
	public GameObject 	camStartGO;
	public GameObject 	camEndGO;
	public float		camEndFOV;
	
	public GameObject	mySpeedGO;
	public bool 		adCamZoomed;
	
	public string 			IAPName;
	public GameObject 		IAP_ManagerGO;
	public GameObject 		gateGO;
	public Transform 		gateOpenTR;
	public IAP_Mgr 			iapMgr;
	public AudioClip 		myGateSound;
	public AudioClip 		zoomSound;
	
	public GameObject		appStoreIconGO;
	
	public GameObject 		BillboardGO;
	
	public bool 		openCaveComplete;
	public bool 		moveCamInComplete;
	public int			moveCamInCount;
	
	public storeName store;
	
	public Transform camStart;
	public float 	 camStartFOV;
	
	public bool makingIAPinner;
	
	/// <summary>
	/// Needs BillboardGO, IAP_ManagerGO and mainCamGO to carry the fetched components; the store
	/// check only widens the store icon's x scale, leaving y and z as set in the inspector.
	/// </summary>
	public virtual void Start () {
		store = BillboardGO.GetComponent<BillboardMgr>().store;
		
		iapMgr = IAP_ManagerGO.GetComponent<IAP_Mgr>();
		
		parentCam = mainCamGO.GetComponent<parent_camera>();
		
		adCamZoomed = false;
		makingIAPinner = false;
		
		if (store == storeName.GooglePlay)
			appStoreIconScale.x = 1.125f;
		
		if (store == storeName.Amazon)
			appStoreIconScale.x = 1.32f;
	}
	
	public virtual void DisplayCloseButton() {
		iTween.ScaleTo(adCloseGO, iTween.Hash("scale", endScale, "time", 2.0f, "easetype", "easeOutElastic"));
	}
	
	public virtual void HideCloseButton() {
		iTween.ScaleTo(adCloseGO, iTween.Hash("scale", startScale, "time", 0.2f, "easetype", "linear"));
	}
	
	/// <summary>
	/// Grows the icon to appStoreIconScale, whose x Start set per store; HideAppButton shrinks it
	/// to startScale, the same size the close button hides to.
	/// </summary>
	public virtual void ShowAppButton() {
		iTween.ScaleTo(appStoreIconGO, iTween.Hash("scale", appStoreIconScale, "time", 2.0f, "easetype", "easeOutElastic"));
	}
	
	public virtual void HideAppButton() {
		iTween.ScaleTo(appStoreIconGO, iTween.Hash("scale", startScale, "time", 0.2f, "easetype", "linear"));
	}
	
	public virtual IEnumerator IAP_AdClicked() {
		
		// First tap zooms in, but only while the game runs and no purchase flow holds
		// iapMgr.makingIAP; this flow then keeps that flag until the camera is back.
		if ( !adCamZoomed ) {
		
			if (!trainMgr.gameRunning || iapMgr.makingIAP)
				yield break;
			
			iapMgr.makingIAP = true;
			
			((SetGlobalSpeed)mySpeedGO.GetComponent ( typeof(SetGlobalSpeed) )).startedTrain = false;
			((SetGlobalSpeed)mySpeedGO.GetComponent(typeof(SetGlobalSpeed))).globalSpeed = 0;
			
			NotificationCenter.DefaultCenter().PostNotification(this, "StoppedGame");
			
			camStartGO.transform.position = mainCam.position;
			camStartGO.transform.rotation = Quaternion.Euler(mainCam.rotation.eulerAngles);
			camStartFOV = mainCam.camera.fieldOfView;
			camStart = mainCam; 
			
			yield return StartCoroutine( MoveCam(mainCamGO, adCamEnd, camStartFOV, camEndFOV, 1.0f) );
			
			// Unparented so it stays at the ad view while the game is stopped; RestartGame
			// reattaches it through parentCam.
			mainCam.parent = null;
			mainCam = camStart;
			
			adCamZoomed = true;
			DisplayCloseButton();
			ShowAppButton();
		
		} else {
			
			// Second tap buys; makingIAPinner blocks repeat taps and IAP_AdClose through the
			// purchase, gate animation and return move.
			if (makingIAPinner)
				yield break;
			
			makingIAPinner = true;
			
			yield return StartCoroutine( iapMgr.purchase(IAPName) );
			AppAnalytics.logEvent("IAP/Purchase", new Hashtable { {"name", IAPName}, {"purchased", iapMgr.purchased.ToString()}, {"result", iapMgr.getResult().ToString()} });
			if (iapMgr.purchased)
				yield return StartCoroutine( OpenCaveDoor());
			HideCloseButton();
			HideAppButton();
			
			yield return StartCoroutine( MoveCam(mainCamGO, camStartGO.transform, camEndFOV, camStartFOV, 1.0f) );
			
			// The purchase is unlocked in the train manager only after the camera has returned.
			if (iapMgr.purchased)
				trainMgr.enablePurchase(IAPName);
			
			adCamZoomed = false;
			makingIAPinner = false;
			iapMgr.makingIAP = false;
			
			RestartGame();
		} 
	}
	
	public virtual IEnumerator IAP_AdClose() {
		if (!adCamZoomed || makingIAPinner)
			yield break;
		
		HideCloseButton();
		HideAppButton();
		
		// Cleared before the move, so taps during it neither buy nor close again; makingIAP still
		// keeps a new zoom out until the camera is back.
		adCamZoomed = false;
		
		// Flies back to the pose saved in camStartGO while the field of view goes from camEndFOV
		// back to camStartFOV.
		yield return StartCoroutine( MoveCam(mainCamGO, camStartGO.transform, camEndFOV, camStartFOV, 1.0f) );
		
		iapMgr.makingIAP = false;
		
		RestartGame();
		
	}
	
	/// <summary>
	/// Reattaches the camera to the mount picked by cameraIndex, then posts StartedGame, which
	/// re-enables drag rotation in Pan_Script.
	/// </summary>
	public virtual void RestartGame() {
		parentCam.parentCamera( parentCam.cameraIndex);
		NotificationCenter.DefaultCenter().PostNotification(this, "StartedGame");
	}
	
	/// <summary>
	/// The three tweens share one duration and each calls MoveCamComplete once when it finishes;
	/// the coroutine ends when the count reaches 3. Because the count is reset here, two MoveCam
	/// calls must not overlap. The zoom sound is skipped if the AudioSource is already playing.
	/// </summary>
	public virtual IEnumerator MoveCam(GameObject camGO, Transform camEnd, float fromFOV, float toFOV, float duration) {
		
		if (!audio.isPlaying)
			audio.PlayOneShot(zoomSound);
		
		moveCamInCount = 0;		
		
		iTween.RotateTo(camGO, iTween.Hash("rotation", camEnd.eulerAngles, "time", duration, "easetype", "easeInOutSine", "onComplete", "MoveCamComplete", "onCompleteTarget", gameObject) );
	    iTween.MoveTo(camGO, iTween.Hash("position", camEnd.position, "time", duration, "easetype", "easeInOutSine", "onComplete", "MoveCamComplete", "onCompleteTarget", gameObject) );
		// Interpolates the field of view and passes each value to SetCameraFOV on every tween
		// update.
		iTween.ValueTo(camGO, iTween.Hash("from", fromFOV, "to", toFOV, "time", duration, "easetype", "easeInOutSine", "onUpdate", "SetCameraFOV", "onUpdateTarget", gameObject, "onComplete", "MoveCamComplete", "onCompleteTarget", gameObject) );
		
		while (moveCamInCount < 3)
			yield return null;					
	}
	
	public virtual void MoveCamComplete() {
		moveCamInCount ++;
	}	
		
	public virtual void SetCameraFOV(float fov) {
		mainCamGO.camera.fieldOfView = fov;
	}
	
	/// <summary>
	/// Rotates the gate to gateOpenTR over 4.5 seconds at constant speed and waits until
	/// OpenCaveComplete sets the flag.
	/// </summary>
	public virtual IEnumerator OpenCaveDoor() {
		
		if (!audio.isPlaying)
			audio.PlayOneShot(myGateSound);
		
		openCaveComplete = false;
		
		iTween.RotateTo(gateGO, iTween.Hash("rotation", gateOpenTR.eulerAngles, "time", 4.5f, "easetype", "linear", "onComplete", "OpenCaveComplete", "onCompleteTarget", gameObject) );
		
		while (!openCaveComplete)
			yield return null;					
		
	}
	
	public virtual void OpenCaveComplete() {
		openCaveComplete = true;
	}
}

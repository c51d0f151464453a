/*
 * Zooms the main camera onto a billboard ad when it is tapped, and back again on a second tap or
 * the close button. A zoom-in stops the game, saves the camera's pose and field of view into
 * camStartGO, then MoveCam tweens position, rotation and field of view together before the close
 * button scales in. The way back hides the button, tweens to the saved values, clears makingIAP
 * and restarts the game. adCamZoomed decides which way the next tap goes.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript;

[System.Serializable]
public class Billboard_Zoom : MonoBehaviour
{
	public TrainMgrMain trainMgr;
	public GameObject adCloseGO;
	public Vector3 startScale;
	public Vector3 endScale;
	public Transform adCamEnd;
	public Transform mainCam;
	public GameObject mainCamGO;
	public parent_camera parentCam;
	public AudioClip zoomSound;
	/// <summary>
	/// Counts the finished tweens of the current MoveCam; the move ends at three.
	/// </summary>
	public int moveCamInCount;
	public bool adCamZoomed;
	public IAP_Mgr iapMgr;
	public GameObject camStartGO;
	public GameObject camEndGO;
	public float camEndFOV;
	public Transform camStart;
	public float camStartFOV;
	public GameObject IAP_ManagerGO;
	public GameObject mySpeedGO;
	public virtual void Start ()
	{
		adCamZoomed = false;
		iapMgr = IAP_ManagerGO.GetComponent < IAP_Mgr > ();
		parentCam = mainCamGO.GetComponent < parent_camera > ();
		return;
	}

	public virtual void DisplayCloseButton ()
	{
		// Elastic grow to endScale over two seconds; HideCloseButton shrinks it back to startScale
		// in 0.2 seconds.
		iTween.ScaleTo (adCloseGO, new Hashtable {{"scale", endScale}, {"time", 2f}, {"easetype", "easeOutElastic"}} );
		return;
	}

	public virtual void HideCloseButton ()
	{
		iTween.ScaleTo (adCloseGO, new Hashtable {{"scale", startScale}, {"time", 0.2f}, {"easetype", "linear"}} );
		return;
	}

	public virtual IEnumerator BB_AdClose ()
	{
		if (adCamZoomed )
		{
			HideCloseButton ();
			// Cleared before the move, so taps during it start no second move.
			adCamZoomed = false;
			yield return StartCoroutine_Auto (MoveCam (mainCamGO, camStartGO.transform, camEndFOV, camStartFOV, 1f) );
			iapMgr.makingIAP = false;
			RestartGame ();
		}
		yield break;
	}

	public virtual void RestartGame ()
	{
		// Calls parentCamera with the current cameraIndex before posting StartedGame.
		parentCam.parentCamera (parentCam.cameraIndex);
		NotificationCenter.DefaultCenter ().PostNotification (this, "StartedGame");
		return;
	}

	public virtual IEnumerator BB_AdClicked ()
	{
		if (!adCamZoomed )
		{
			// A tap while the game is not running, or while makingIAP is already set, does
			// nothing.
			if (!trainMgr.gameRunning || iapMgr.makingIAP ) yield break;
			iapMgr.makingIAP = true;
			mySpeedGO.GetComponent < SetGlobalSpeed > ().startedTrain = false;
			mySpeedGO.GetComponent < SetGlobalSpeed > ().globalSpeed = 0;
			NotificationCenter.DefaultCenter ().PostNotification (this, "StoppedGame");
			// The pose is copied because mainCam itself moves; the return trip reads camStartGO.
			camStartGO.transform.position = mainCam.position;
			camStartGO.transform.rotation = Quaternion.Euler (mainCam.rotation.eulerAngles);
			camStartFOV = mainCam.camera .fieldOfView;
			camStart = mainCam;
			yield return StartCoroutine_Auto (MoveCam (mainCamGO, adCamEnd, camStartFOV, camEndFOV, 1f) );
			// Detaches the camera from its parent after the zoom-in ends.
			mainCam.parent = null;
			mainCam = camStart;
			adCamZoomed = true;
			DisplayCloseButton ();
		}
		else
		{
			HideCloseButton ();
			adCamZoomed = false;
			yield return StartCoroutine_Auto (MoveCam (mainCamGO, camStartGO.transform, camEndFOV, camStartFOV, 1f) );
			iapMgr.makingIAP = false;
			RestartGame ();
		}
		yield break;
	}

	public virtual IEnumerator MoveCam (GameObject camGO, Transform camEnd, float fromFOV, float toFOV, float duration)
	{
		if (!audio .isPlaying ) audio.PlayOneShot (zoomSound);
		// The count is reset before the three tweens start, so completions from an earlier move
		// are not counted.
		moveCamInCount = 0;
		iTween.RotateTo (camGO, new Hashtable {{"rotation", camEnd.eulerAngles}, {"time", duration}, {"easetype", "easeInOutSine"}, {"onComplete", "MoveCamComplete"}, {"onCompleteTarget", gameObject}} );
		iTween.MoveTo (camGO, new Hashtable {{"position", camEnd.position}, {"time", duration}, {"easetype", "easeInOutSine"}, {"onComplete", "MoveCamComplete"}, {"onCompleteTarget", gameObject}} );
		// ValueTo sets the field of view through SetCameraFOV on each update.
		iTween.ValueTo (camGO, new Hashtable {{"from", fromFOV}, {"to", toFOV}, {"time", duration}, {"easetype", "easeInOutSine"}, {"onUpdate", "SetCameraFOV"}, {"onUpdateTarget", gameObject}, {"onComplete", "MoveCamComplete"}, {"onCompleteTarget", gameObject}} );
		// Each of the three tweens calls MoveCamComplete when it finishes, so the coroutine ends
		// only after all of them are done.
		while (moveCamInCount < 3 )
		{
			yield return null;
		}
		yield break;
	}

	public virtual void MoveCamComplete ()
	{
		moveCamInCount++;
		return;
	}

	public virtual void SetCameraFOV (float fov)
	{
		mainCamGO.camera .fieldOfView = fov;
		return;
	}

	public Billboard_Zoom ()
	{
	}
	
}

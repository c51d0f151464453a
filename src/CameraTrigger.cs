/*
 * Drives camera, visibility and spotlight changes from two sources: notifications registered in
 * Awake, each handled by the method of the same name, and trigger colliders matched by name in
 * OnTriggerEnter. Most handlers select a camera by calling changeCamera with a fixed index on the
 * NodalCameraScript of myNodalCameraIndexObj, and others toggle MeshRenderers. The Cave2 enter and
 * exit handlers only reset t and set brightenSpotlight, and LateUpdate then fades the spotlight
 * over iNduration seconds. EnteringAquaTrack reads parentCam, which Start caches.
 */
using UnityEngine;

[System.Serializable]
public class CameraTrigger : MonoBehaviour {
	public	GameObject myNodalCameraIndexObj;
	public	GameObject myOrcaObj;
	public	GameObject myOrcaBodyObj;
	public	GameObject mySeaLionObj;
	public	GameObject mySeaLionObjB;
	public	GameObject myYetiObj;
	public	GameObject mycave1Obj;
	public	GameObject myLakeObj;
	public	GameObject myBracesObj;
	public	GameObject myCave2InnerObj;
	public	GameObject myTrack5Obj;
	public	GameObject myTrack4Obj;
	public	GameObject myCave2OuterObj;
	public	GameObject myTrack5Outer2Obj;
	public	GameObject mySpotLightObj;
	/// <summary>
	/// Last intensity written by LateUpdate; because Mathf.Lerp clamps, it stays between 1.0 and
	/// 2.5.
	/// </summary>
	public	float lightIntensity = 1.0f;
	public	bool brightenSpotlight = false;
	public	GameObject mainCamGO;
	public	parent_camera parentCam;
	/// <summary>
	/// Fade progress from 0 to 1. Starting at 1 keeps LateUpdate idle until EnteringCave2 or
	/// ExitingCave2 resets it to 0.
	/// </summary>
	public	float t = 1.0f;
	/// <summary>
	/// Seconds a full spotlight fade takes; LateUpdate divides each frame's time by it.
	/// </summary>
	public	float iNduration = 1.0f;
	public virtual void  Awake (){
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCave1");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingCave1");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCave2");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingCave2");
		NotificationCenter.DefaultCenter().AddObserver(this,"ApproachingCave2");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCave2BranchA");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCave2BranchB");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingCave2BranchA");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingCave2BranchB");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCave2MainA");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCave2MainB");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingCave2MainA");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingCave2MainB");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringAquaTrack");
		NotificationCenter.DefaultCenter().AddObserver(this,"LeavingAquaTrack");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCrystalCave");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingCrystalCave");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringAquaCam15");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingAquaCam15");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringAquaCam16");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingAquaCam16");
		// Resets the fade direction but leaves t alone, so no fade starts until a Cave2
		// notification arrives.
		lightIntensity = 1.0f;
		brightenSpotlight = false;
	}

	public virtual void Start (){
		// Cached for EnteringAquaTrack, which reads its cameraIndex.
		parentCam = (parent_camera) mainCamGO.GetComponent(typeof(parent_camera));
	}

	/// <summary>
	/// Switches to camera 12, and posts Cam6 as well only when the parent camera's cameraIndex is
	/// 1.
	/// </summary>
	public virtual void  EnteringAquaTrack (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(12);
		if(parentCam.cameraIndex == 1)
			NotificationCenter.DefaultCenter().PostNotification(this, "Cam6");
	}

	public virtual void  LeavingAquaTrack (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(4);
	}

	/// <summary>
	/// Aqua camera indexes step up by one on each entry and back by one on each exit: crystal cave
	/// 13, cam15 14, cam16 15. Exiting the crystal cave returns to the track's 12, and leaving the
	/// track returns to 4.
	/// </summary>
	public virtual void  EnteringCrystalCave (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(13);
	}

	public virtual void  ExitingCrystalCave (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(12);
	}
	
	public virtual void  EnteringAquaCam15 (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(14);
	}
	
	public virtual void  ExitingAquaCam15 (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(13);
	}
	
	public virtual void  EnteringAquaCam16 (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(15);
	}
	
	public virtual void  ExitingAquaCam16 (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(14);
	}

	/// <summary>
	/// Turns off the orca body's renderer. EnteringCave1 turns it back on, and ExitingCave1 turns
	/// it off again.
	/// </summary>
	public virtual void  ApproachingCave2 (){
 		
		((MeshRenderer)myOrcaBodyObj.GetComponent(typeof(MeshRenderer))).enabled = false;
	}	

	public virtual void  EnteringCave1 (){
		((MeshRenderer)myOrcaBodyObj.GetComponent(typeof(MeshRenderer))).enabled = true;
		((MeshRenderer)mycave1Obj.GetComponent(typeof(MeshRenderer))).enabled = true;
		((MeshRenderer)myLakeObj.GetComponent(typeof(MeshRenderer))).enabled = true;
		((MeshRenderer)myTrack4Obj.GetComponent(typeof(MeshRenderer))).enabled = true;
	}

	/// <summary>
	/// Cave2 indexes: branch A gives 11 and branch B gives 10, and leaving either branch gives 6.
	/// Either main entry gives 9, and leaving main A or B returns to 11 or 10, the index of the
	/// matching branch.
	/// </summary>
	public virtual void  EnteringCave2BranchA (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(11);
	}

	public virtual void  EnteringCave2BranchB (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(10);
	}

	public virtual void  ExitingCave2BranchA (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(6);
	}

	public virtual void  ExitingCave2BranchB (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(6);
	}

	public virtual void  EnteringCave2MainA (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(9);
	}

	public virtual void  EnteringCave2MainB (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(9);
	}

	public virtual void  ExitingCave2MainA (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(11);
	}

	public virtual void  ExitingCave2MainB (){
		((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(10);
	}

	public virtual void  ExitingCave1 (){
 		
		((MeshRenderer)myOrcaBodyObj.GetComponent(typeof(MeshRenderer))).enabled = false;
	}	
	
	/// <summary>
	/// A fade started mid-way restarts from t = 0, so the intensity jumps to the start of the new
	/// direction, e.g. to 1.0 when brightening.
	/// </summary>
	public virtual void  EnteringCave2 (){
		
		t = 0;
		brightenSpotlight = true;
	}

	public virtual void  ExitingCave2 (){
		
		t = 0;
		brightenSpotlight = false;
	}
	
	/// <summary>
	/// Names are compared exactly, and every tested string differs, so at most one branch runs per
	/// collider. Nodal_camN_start selects camera N - 1, e.g. Nodal_cam7_start selects 6.
	/// </summary>
	public virtual void  OnTriggerEnter ( Collider other   ){
		
		if(other.name == "CreakTrigger") {
		
			NotificationCenter.DefaultCenter().PostNotification(this, "Creak");
		}
		
		if(other.name == "YetiTrigger") {
		
			NotificationCenter.DefaultCenter().PostNotification(this, "YetiTalk");
		}
		
		if(other.name == "OrcaTrigger") {
		
			// OrcaJump runs as a coroutine owned by this component, so it stops if this object is
			// disabled or destroyed.
			StartCoroutine( ((OrcaScript)myOrcaObj.GetComponent(typeof(OrcaScript))).OrcaJump());
		}
	
		if( other.name == "Nodal_cam1_start") {
			((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(0);
		}
		
		if( other.name == "Nodal_cam2_start") {
			((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(1);
		}
		
		if( other.name == "Nodal_cam3_start") {
			((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(2);
	
		}
		
		if( other.name == "Nodal_cam5_start") {
			((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(4);
	
		}
		
		if( other.name == "Nodal_cam6_start") {
			((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(5);
	
		}
		
		if( other.name == "Nodal_cam7_start") {
			((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(6);
	
		}
	
		
		if( other.name == "Nodal_cam8_start") {
			((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(7);
	
		}
		
		if( other.name == "Nodal_cam9_start") {
			((NodalCameraScript)myNodalCameraIndexObj.GetComponent(typeof(NodalCameraScript))).changeCamera(8);
	
		}
		

		
	}
	
	/// <summary>
	/// Example with iNduration 1 and 0.02 s frames: t rises by 0.02 per frame, so after 25 frames t
	/// is 0.5 and the intensity is 1.75 in either direction. Brightening ends at 2.5 and dimming
	/// ends at 1.0. A zero iNduration makes the step infinite, and the clamp turns that into 1 at
	/// once.
	/// </summary>
	public virtual void  LateUpdate (){
		
		if (t < 1) {
			t += Time.deltaTime / iNduration;
			t = Mathf.Clamp(t, 0f, 1f);
			
			if(brightenSpotlight == true){
				lightIntensity = Mathf.Lerp(1.0f,2.5f, t);
			}else{
				lightIntensity = Mathf.Lerp(1.0f,2.5f, 1-t);
			}
			
			// Written only while a fade runs, so the light keeps its last value afterwards.
			mySpotLightObj.light.intensity = lightIntensity;
							
		}
		
	}
	
}

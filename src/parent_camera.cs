/*
 * Moves the main camera (cameraTransform) between fixed mount points in response to
 * notification-center messages. The camera button cycles cameraIndex through views 1 to 6, and
 * views are skipped or replaced while the player is in a cave. Update copies the cave flags from
 * Camera1_script every frame so each button press sees the current state. Each CamN method
 * remounts the camera, shows the matching number icon on the button object, resets pan and zoom
 * through Pan_Script, and sets this object's field of view.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class parent_camera : MonoBehaviour {
	
	#region Variables
 	public Material stars, water ;
	
	public TrainMgrMain trainMgr ;
	
	public Transform cameraTransform ;
	
	public Camera camera0,
					camera1,
					camera2,
					camera3, 
					camera4,
					camera5,
					camera6 ;
	
	public Transform	camera7,
						 camera8 ;
					
	public Transform[] cameraParents;
	
	public int currentCamIndex = 1 ;
	
	public GameObject myGuiObj ;
	
	/// <summary>
	/// Starts at 1, so the first button press selects view 2.
	/// </summary>
	public int cameraIndex = 1;
	
	public GameObject myCaveStateObj ;
	public bool inCaveState ;
	public bool inAquaCaveState ;
	public bool onCamSeven;
	
	/// <summary>
	/// These are field-of-view limits that CameraButtonPressed rewrites for every view it selects.
	/// </summary>
	public float minFov = 5;
	public float maxFov = 100 ;
	#endregion
	
	#region Visual Elements (Gameobject Refs)
	public GameObject myCausticProjector ;
	#endregion
	
	public virtual void  Awake (){
		//Listen for messages
		NotificationCenter.DefaultCenter().AddObserver(this, "CameraButtonPressed");
		NotificationCenter.DefaultCenter().AddObserver(this, "Cam0");
		NotificationCenter.DefaultCenter().AddObserver(this, "Cam1");
		NotificationCenter.DefaultCenter().AddObserver(this, "Cam2");
		NotificationCenter.DefaultCenter().AddObserver(this, "Cam6");
		NotificationCenter.DefaultCenter().AddObserver(this, "Cam7");
		
	}
	
	/// <summary>
	/// Because Awake already registered Cam0, posting it here reaches this object as well as any
	/// other Cam0 observer.
	/// </summary>
	public virtual void  Start (){
		NotificationCenter.DefaultCenter().PostNotification(this,"Cam0");
		onCamSeven = false ;
	}
	
	/// <summary>
	/// The cave flags are polled every frame so that CameraButtonPressed decides skips from the
	/// current cave state.
	/// </summary>
	public virtual void  Update (){
		//Check if we are in different cave states
		inCaveState = ((Camera1_script)myCaveStateObj.GetComponent(typeof(Camera1_script))).inCave ;
		inAquaCaveState = ((Camera1_script)myCaveStateObj.GetComponent(typeof(Camera1_script))).inAquaCave ;
		
	}
	
	#region Message Callbacks
	public virtual void  CameraButtonPressed (){
		cameraIndex++ ;
		if(cameraIndex > 6)
			cameraIndex = 1 ;
		
		switch(cameraIndex){
		case 0 :
			Cam0 () ;
			break ;
		case 1 :
			// In a cave, view 1 is skipped. The index is advanced to 2 so that the next press
			// continues at 3.
			if(inCaveState){
				cameraIndex++;
				minFov = 40 ;
				maxFov = 100 ;
				Cam2() ;
			}
			else{
				minFov = 5 ;
				maxFov = 80 ;
				Cam1 () ;
			}
			break ;
		case 2 :
			minFov = 40 ;
			maxFov = 100 ;
			Cam2 () ;
			break ;
		case 3 :
			minFov = 50 ;
			maxFov = 100 ;
			Cam3 () ;
			break ;
		case 4 :
			minFov = 50 ;
			maxFov = 100 ;
			Cam4 () ;
			break ;
		case 5 :
			// In a cave, view 5 is replaced by view 6. The index becomes 6, so the next press
			// wraps to 1.
			if(inCaveState){
				cameraIndex++;
				minFov = 5 ;
				maxFov = 70 ;
				Cam6() ;
			}
			else{
				minFov = 3 ;
				maxFov = 50 ;
				Cam5 () ;
			}
			break ;
		case 6 :
			// In the aqua cave, view 6 falls back to view 2 and the index is reset to 2, so the
			// next press moves on to 3.
			if(inAquaCaveState){
				cameraIndex = 2;
				minFov = 40 ;
				maxFov = 100 ;
				Cam2 () ;	
			}
			else{
				minFov = 5 ;
				maxFov = 70 ;
				Cam6 () ;
			}
			break ;
		}
	}
	#endregion
	
	#region Methods
	//Functions to reparent the main camera
	public virtual void  parentCamera ( int cam  ){
		// cam indexes both cameraParents and the icon array, so it must be in range for both.
		cameraTransform.parent = cameraParents[cam] ;
		updateIcon(cam) ;
		
	}
	
	/// <summary>
	/// The icon comes from the numbers array on the button's BlueButtonScript, so icon must be in
	/// range for that array.
	/// </summary>
	public virtual void  updateIcon ( int icon  ){
		//Display the proper texture
		((GUITexture)myGuiObj.GetComponent(typeof(GUITexture))).texture = ((BlueButtonScript)myGuiObj.GetComponent(typeof(BlueButtonScript))).numbers[icon];
	}
	#endregion
	
	public virtual void  ResetPanZoom (){
		((Pan_Script)GetComponent(typeof(Pan_Script))).zeroCamRotation();
		((Pan_Script)GetComponent(typeof(Pan_Script))).zeroDistance();
	}
	
	/// <summary>
	/// Each CamN follows the same steps: detach this object, mount the camera on the target with
	/// zero local offset and rotation, show the icon, clear pan and zoom, then set the field of
	/// view.
	/// </summary>
	public  void  Cam0 (){
		
		
		transform.parent = null ;
		
		cameraTransform.parent = camera0.transform ;
		
		cameraTransform.localPosition = new Vector3 (0, 0, 0);
		cameraTransform.localRotation=Quaternion.identity ;
		
		updateIcon(0) ;
		
		this.ResetPanZoom() ;
		
		this.camera.fieldOfView = 30 ;
	}
	
	public  void  Cam1 (){
		
		transform.parent = null ;
		
		cameraTransform.parent = camera1.transform ;
		
		cameraTransform.localPosition = new Vector3 (0, 0, 0);
		cameraTransform.localRotation=Quaternion.identity ;
		
		updateIcon(1) ;
		
		this.ResetPanZoom() ;
		
		this.camera.fieldOfView = 30 ;
	}
	
	
	public  void  Cam2 (){
		
		transform.parent = null ;
		
		cameraTransform.parent = camera2.transform ;
		
		cameraTransform.localPosition = new Vector3 (0, 0, 0);
		cameraTransform.localRotation=Quaternion.identity ;
		
		updateIcon(2) ;
		this.ResetPanZoom() ;
		
		this.camera.fieldOfView = 80 ;
		
	}
	
	public  void  Cam3 (){
		
		transform.parent = null ;
		
		cameraTransform.parent = camera3.transform ;
		
		cameraTransform.localPosition = new Vector3 (0, 0, 0);
		cameraTransform.localRotation=Quaternion.identity ;
		
		updateIcon(3) ;
		this.ResetPanZoom() ;
		
		this.camera.fieldOfView = 60 ;
		
	}
	
	public  void  Cam4 (){
		
		transform.parent = null ;
		
		cameraTransform.parent = camera4.transform ;
		
		cameraTransform.localPosition = new Vector3 (0, 0, 0);
		cameraTransform.localRotation=Quaternion.identity ;
		
		updateIcon(4) ;
		this.ResetPanZoom() ;
		
		this.camera.fieldOfView = 60 ;
		
	}
	
	public  void  Cam5 (){
		
		transform.parent = null ;
		
		cameraTransform.parent = camera5.transform ;
		
		cameraTransform.localPosition = new Vector3 (0, 0, 0);
		cameraTransform.localRotation=Quaternion.identity ;
		
		updateIcon(5) ;
		this.ResetPanZoom() ;
		
		this.camera.fieldOfView = 20 ;
		
	}
	
	public  void  Cam6 (){
		
		transform.parent = null ;
		
		cameraTransform.parent = camera6.transform ;
		
		cameraTransform.localPosition = new Vector3 (0, 0, 0);
		cameraTransform.localRotation=Quaternion.identity ;
		
		updateIcon(6) ;
		this.ResetPanZoom() ;
		
		this.camera.fieldOfView = 60 ;
		
	}
	
	/// <summary>
	/// No icon is updated here. cameraIndex 8 exceeds 6, so the next button press wraps to view 1,
	/// or to view 2 in a cave.
	/// </summary>
	public  void  Cam8 (){
		
		//Set the cam index to 8 so in the dependent methods we know were coming into a cutscene camera
		cameraIndex = 8 ;
		
		transform.parent = null ;
		
		cameraTransform.parent = camera8 ;
		
		cameraTransform.localPosition = new Vector3 (0, 0, 0);
		cameraTransform.localRotation=Quaternion.identity ;
		
		this.camera.fieldOfView = 60 ;
		
		this.ResetPanZoom() ;
		
	}
	
	public  IEnumerator Cam7 (){
		
		yield return new WaitForSeconds(3) ;


	}
}

/*
 * Tracks whether the train is inside a cave or the aqua tunnel, and on entry may switch the view
 * to another camera. Awake registers one observer per region event with NotificationCenter. Each
 * entry handler reads cameraIndex and onCamSeven from parent_camera on myCamIndexObj. When the
 * index is 1 or 5 and camera seven is off, it posts a camera notification and writes the new index
 * back. Exit handlers only clear the flags.
 */
using UnityEngine;

public class Camera1_script : MonoBehaviour {

// Cave Camera
public Transform camera1Cave;
public Transform camera1Follow;
// Empty game object for parenting camera and animation home point.
public Transform camTransform;
public Camera mainCam;
public GameObject myCamIndexObj;
public int myCamIndex;
public Transform cam5ZoomPos;
public Transform cam5Transform;
public GameObject mySnowmanObj;
public bool myOnCam7State;
public bool inCave;
public bool inAquaCave;

	// Use this for initialization
	public void Awake (){
			// Each string matches a handler method name in this class.
			NotificationCenter.DefaultCenter().AddObserver(this, "EnteringCave1");
			NotificationCenter.DefaultCenter().AddObserver(this, "ExitingCave1");
			NotificationCenter.DefaultCenter().AddObserver(this, "EnteringCave2");
			NotificationCenter.DefaultCenter().AddObserver(this, "ExitingCave2");
			NotificationCenter.DefaultCenter().AddObserver(this, "EnteringAquaTunnel");
			NotificationCenter.DefaultCenter().AddObserver(this, "ExitingAquaTunnel");
	}
		
	public void EnteringCave1(){
        myOnCam7State = ((parent_camera)myCamIndexObj.GetComponent(typeof(parent_camera))).onCamSeven;
        myCamIndex = ((parent_camera)myCamIndexObj.GetComponent(typeof(parent_camera))).cameraIndex;
        ((SnowmanScript)mySnowmanObj.GetComponent(typeof(SnowmanScript))).NewSnowmanPose();
        inCave = true;
        //we swap to camera six when in cave, but not if you're on cam 7
        if(myCamIndex == 1 || myCamIndex == 5){
            // Example: index 5 with onCamSeven false posts Cam6 and sets cameraIndex to 6; index
            // 3, or onCamSeven true, leaves the camera unchanged.
            if(myOnCam7State == false)	{
                // Writing 6 back keeps parent_camera's index in step with the posted switch, so a
                // later entry sees 6 and makes no further change.
                NotificationCenter.DefaultCenter().PostNotification(this, "Cam6");
                ((parent_camera)myCamIndexObj.GetComponent(typeof(parent_camera))).cameraIndex = 6;
            }
        }
	}
	
	public void ExitingCave1(){
		inCave = false;
	}
	
	public void EnteringCave2(){		
        myOnCam7State = ((parent_camera)myCamIndexObj.GetComponent(typeof(parent_camera))).onCamSeven;
        myCamIndex = ((parent_camera)myCamIndexObj.GetComponent(typeof(parent_camera))).cameraIndex;
        inCave = true;
        if(myCamIndex == 1 || myCamIndex == 5){
            if(myOnCam7State == false)	{
                // Cave 2 switches to camera 2 instead of 6, under the same index and camera-seven
                // checks as cave 1.
                NotificationCenter.DefaultCenter().PostNotification(this, "Cam2");
                ((parent_camera)myCamIndexObj.GetComponent(typeof(parent_camera))).cameraIndex = 2;
            }
        }
	}

	public void ExitingCave2(){
		inCave = false;
	}
	
	public void EnteringAquaTunnel(){	
        myOnCam7State = ((parent_camera)myCamIndexObj.GetComponent(typeof(parent_camera))).onCamSeven;
        myCamIndex = ((parent_camera)myCamIndexObj.GetComponent(typeof(parent_camera))).cameraIndex;
        inCave = true;
        // Only the aqua tunnel sets inAquaCave, so both flags are true inside it.
        inAquaCave = true;
        if(myCamIndex == 1 || myCamIndex == 5){
            if(myOnCam7State == false)	{
                NotificationCenter.DefaultCenter().PostNotification(this, "Cam2");
                ((parent_camera)myCamIndexObj.GetComponent(typeof(parent_camera))).cameraIndex = 2;
            }
        }
	}

	/// <summary>
	/// Exiting either cave clears inCave alone, so inCave does not tell which region the train just
	/// left.
	/// </summary>
	public void ExitingAquaTunnel(){
		inCave = false;
        inAquaCave = false;

	}
	
	public void Main (){
	}
}

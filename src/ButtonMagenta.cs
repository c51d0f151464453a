using UnityEngine;

/// <summary>
/// Reverse button. It eases the train's speed down to zero over a time proportional to the current
/// speed, then flips the direction and hands control back to the train dynamics.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class ButtonMagenta : MonoBehaviour {
	
	#region Variables
	//Touch and Display Functionality
	public int touchCount ;   		//Touch Count
	public Texture2D upTexture ;		//Resting texture
	public Texture2D downTexture ; 		//Lit texture
	public AudioClip myClip ; 			//Sound
	//Resolution Independence
	public float scaleFactor ;  // How much I will need to scale the gui
	public Vector2 offset ;
	public float guiSize;			//How big the internal resolution is of the gui
	
	public bool goingForward ;
	
	public GameObject mySpeed ;
	public float animationSpeed;
	public float slowDownCount ;
	public bool startedSlowDown;
	public float slowDownInterval;
	public float slowDownRatio ;
	
	//The iconforward image when we are going forward
	public bool lookForward ;
	public Transform camRotateObj ;//Get a ref to the image itself
	
	/// <summary>
	/// The factor is static, so it is shared by every instance and is not saved with the scene.
	/// </summary>
	[System.NonSerialized]
	public static float SLOW_DOWN_FACTOR = 1;
	public float rotY ;
	public TrainMgrMain myTrainMgr ;
	#endregion
	
	
	
	public virtual void Awake (){
		//Set this as the initial texture for this object
		guiTexture.texture = upTexture ;
		
	}
	
	public virtual void  OnMouseDown (){
		if(myTrainMgr.gameRunning){

			((SetGlobalSpeed)mySpeed.GetComponent(typeof(SetGlobalSpeed))).useTrainDynamics = false ;
			//Start the slowdown
			startedSlowDown = true;
			slowDownCount = 0 ;
			
			//Get the current speed we are going to use for the slowdown animation
			animationSpeed = ((SetGlobalSpeed)mySpeed.GetComponent(typeof(SetGlobalSpeed))).globalSpeed ;
			
			// Higher speeds take longer to stop. With speed 2 and factor 1, the interval is 2 s.
			// Update clamps it to the range 0.1 to 3 s.
			slowDownInterval = animationSpeed * SLOW_DOWN_FACTOR ;
			
			
			//Sound effect
			playButtonSound();
			
			//Post notification saying the train changes direction
			NotificationCenter.DefaultCenter().PostNotification(this, "ChangeDirection") ;
			// The texture follows the direction before the flip, because goingForward only changes
			// when the slowdown ends.
			if(goingForward)
				guiTexture.texture = downTexture ;
			else
				guiTexture.texture = upTexture ;
		}
	}
	
	public virtual void  OnMouseUp (){
		if(myTrainMgr.gameRunning){
			//Post notification saying the middle button was released
			NotificationCenter.DefaultCenter().PostNotification(this, "MiddleRelease");
		}
	}
	
	#region Sound
	public virtual void  playButtonSound (){
    	audio.PlayOneShot(myClip);
	}
	#endregion
	
	public virtual void  Start (){
		goingForward = true ;
		//See what% we should have the gui elements
		guiSize = Gui_Manager.guiSize;
		scaleFactor = Screen.width/guiSize;
		
		//Scale the gui
		
		float xScale = 180*scaleFactor;
		Rect rect = guiTexture.pixelInset ;
		float yScale;
		Rect rect1;
		
		rect.width = xScale ;
		
		guiTexture.pixelInset = rect;
		
		yScale = 180*scaleFactor;
		rect1 = guiTexture.pixelInset ;
		rect1.height = yScale ;
		
		
		guiTexture.pixelInset = rect1 ;
		
		//Then worry about where to place it
		float xPos = Screen.width/2 - guiTexture.pixelInset.width/2 ;
		Rect rect2 = guiTexture.pixelInset;
		rect2.x = xPos;
		
		guiTexture.pixelInset = rect2;
		
		float yPos;
		Rect rect3 = guiTexture.pixelInset;
		yPos = offset.y*scaleFactor;
		rect3.y = yPos;
		
		
		guiTexture.pixelInset = rect3 ;
	}
	
	public virtual void  Update (){
		if(startedSlowDown){
			//do that feedback thing here
			slowDownCount += Time.deltaTime ;
			
			if(slowDownCount >= slowDownInterval){
				// The count is capped at the interval, so the ratio below ends at exactly 1 and
				// the speed at exactly 0.
				slowDownCount = slowDownInterval;//So we dont freak out
				startedSlowDown = false ;
				//Set the train back to 'normal' speed
				((SetGlobalSpeed)mySpeed.GetComponent(typeof(SetGlobalSpeed))).useTrainDynamics = true ;
				
				if(goingForward){
					goingForward = false ; //Reverse the direction
					NotificationCenter.DefaultCenter().PostNotification(this, "SetDirectionBackward");
					((SetGlobalSpeed)mySpeed.GetComponent(typeof(SetGlobalSpeed))).directionForward = false ;
				}
				else{
					goingForward = true ; //Reverse the direction
					NotificationCenter.DefaultCenter().PostNotification(this, "SetDirectionForward");
					((SetGlobalSpeed)mySpeed.GetComponent(typeof(SetGlobalSpeed))).directionForward = true ;
				}	
			}
			// The clamp also protects against zero speed. A zero interval would make the ratio
			// divide by zero.
			slowDownInterval = Mathf.Clamp(slowDownInterval, 0.1f, 3) ;
			
			//Change the ratio to a float value
			slowDownRatio = slowDownCount/slowDownInterval ;
			
			//Lerp between the current speed, and minimum speed of 0
			float newSpeedAnimation = Mathf.Lerp (animationSpeed, 0, slowDownRatio);
			((SetGlobalSpeed)mySpeed.GetComponent(typeof(SetGlobalSpeed))).globalSpeed = newSpeedAnimation ;
			
			//And the animation for the slowdown
			//if were looking forward
			if(lookForward)	
				rotY = Mathf.Lerp (90, 270, slowDownRatio) ;//turn it left or right
			else	//or backwards
				rotY = Mathf.Lerp (270, 90, slowDownRatio) ;//turn it left or right
			
			
			//Rotate the gui image we use to articulate the directions of travel
			//Have to make sure this y is around 0-360
			Quaternion quat = camRotateObj.localRotation;
			Vector3 euler = quat.eulerAngles ;
			euler.y = rotY ;
			quat.eulerAngles = euler ;
			camRotateObj.localRotation = quat ;
		}	
		else{//Orient it normally
			// Outside a slowdown, the icon tracks the actual travel direction every frame.
			lookForward = ((SetGlobalSpeed)mySpeed.GetComponent(typeof(SetGlobalSpeed))).directionForward ;
			
			//So we can make this look like the old setup with collapsing faster
			if(lookForward)
				rotY = 90 ;
			else 
				rotY = 270 ;
			
			//Rotate the gui image we use to articulate the directions of travel
			//Have to make sure this y is around 0-360
			Quaternion quat = camRotateObj.localRotation;
			Vector3 euler = quat.eulerAngles ;
			euler.y = rotY ;
			quat.eulerAngles = euler ;
			camRotateObj.localRotation = quat ;
		}
	}
}

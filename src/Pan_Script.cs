/*
 * Rotates the camera with a one-finger drag while the game runs. The StartedGame and StoppedGame
 * notifications switch this on and off. Drags in the bottom 26 percent of the screen are ignored.
 */
using UnityEngine;


[System.Serializable]
public class Pan_Script : MonoBehaviour {
	private float previousDistance;
	private float dragSpeed = 0.05f;
	public float CameraMaxY = 7.0f;
	public float CameraMinY = 1.0f;
	public Vector2 touch1;
	public Vector2 touch2;
	public Vector2 zoomTouch1;
	public Vector2 zoomTouch2;
	public Vector2 deltaPos;
	
	public float yMinRegion;
	
	public Vector3 camRotation;
	public float rotY;
	public float rotX;
	public float distance; 
	public float fieldOfView;
	
	public bool gameStarted;
	
	public virtual void Start () {
		gameStarted = false;	
		distance = 0;
		// Computed once at Start, e.g. a 1080-pixel-high screen gives 280.8; touch y counts up
		// from the bottom edge.
		yMinRegion = Screen.height * 0.26f;
		NotificationCenter.DefaultCenter().AddObserver(this, "StartedGame");
		NotificationCenter.DefaultCenter().AddObserver(this, "StoppedGame");
	}
	
	public virtual void zeroDistance() {
		distance = 0;
	}
	
	public virtual void zeroCamRotation() {
		camRotation = Vector3.zero;
	}
	
	public virtual void StoppedGame() {
		gameStarted = false;
	}
	
	public virtual void StartedGame() {
		gameStarted = true;
	}
	
	public virtual void Update () {
			
		if ( gameStarted ){
		if( Input.touchCount == 1 ){
			if ( Input.GetTouch(0).phase ==TouchPhase.Moved ){
				
				touch1 = Input.GetTouch(0).position;
				
				if (touch1.y > yMinRegion) {
				
    	  
    	  			// Axes are swapped: vertical finger motion pitches and horizontal motion yaws,
    	  			// e.g. a 20-pixel drag to the right turns camRotation.y by -1 degree.
    	  			deltaPos.x = Input.GetTouch(0).deltaPosition.y;
      				deltaPos.y = Input.GetTouch(0).deltaPosition.x;
      
	      
     	 			camRotation.x += deltaPos.x * dragSpeed;//x value is mouse movement on y
     				camRotation.y -= deltaPos.y * dragSpeed;//y value is mouse movement on x
    	  			camRotation.z = 0;
					// camRotation accumulates with no limits and replaces the whole local
					// rotation, so zeroCamRotation only shows after the next drag.
					transform.localEulerAngles = camRotation;
				}

			}
		}
		}
	}
} // end script

/*
 * Holds the train's global speed, changes it from button calls and from track slope, drives the
 * speed pointer, and moves the train through TrainMgrMain each frame. InreaseSpeed and
 * DecreaseSpeed step the speed by increment; once NoMoreCoal arrives, speeding up only works below
 * 10. After the first speed change, Update adds slope acceleration read from objAngle's z
 * rotation, clamps the speed to 0..maxSpeed, and moves the train by a distance proportional to
 * speed.
 */
using UnityEngine;

public class SetGlobalSpeed : MonoBehaviour {

	public bool startedTrain;
	public bool haveCoal = true;
	public float globalSpeed;
	public float increment = 100;
	public float maxSpeed = 100;
	public float inertia = 5000;
	public float pointerAngle;
	public GameObject objAngle;
	public float myAngle;
	public float myNormAngle;
	public GameObject speedPointer;
	
	public bool directionForward;
	public bool useTrainDynamics;
	public bool slowing = false;
	
	
	public void Awake () {
		globalSpeed = 0;
		NotificationCenter.DefaultCenter().AddObserver(this, "NoMoreCoal");
		NotificationCenter.DefaultCenter().AddObserver(this, "SlowStop");
		haveCoal = true;
		directionForward = true;
		// Points the needle at -240 degrees, the zero-speed position used by the formula in
		// Update.
		updateSpeedPointer(-240);
		useTrainDynamics = true;
		slowing = false;		
	}
	
	public void NoMoreCoal (){ 
		haveCoal = false;
	}
	
	public void InreaseSpeed () {
		if(haveCoal){
			globalSpeed = globalSpeed + increment;
			startedTrain = true;
			if(globalSpeed > maxSpeed) 
				globalSpeed = maxSpeed;
		}
		if(!haveCoal){ 
			if(globalSpeed < 10){
				globalSpeed = globalSpeed + increment;
				startedTrain = true;
				if(globalSpeed > maxSpeed) 
					globalSpeed = maxSpeed;
			}			
		}		
	}
	
	public void DecreaseSpeed () {
		globalSpeed = globalSpeed - increment;
		startedTrain = true;
		if(globalSpeed < 0) 
			globalSpeed = 0;
	}
	
	public void updateSpeedPointer (float myAngle){
		speedPointer.GetComponent<RotatingPointer>().angle = myAngle;
	}
	
	public void Start () {
		TrainMgrMain.moveTrain(0);
	}
	
	public void Update () {
	
		// Overrides the inspector increment every frame: 0.4 with extra speed, otherwise 0.04.
		if(Debugg._extraSpeed)
			increment = 0.4f;
		else
			increment = 0.04f;
			
		if(startedTrain){								

			if(useTrainDynamics) {			
				myAngle = objAngle.transform.eulerAngles.z;
				// Uses the myNormAngle value from the previous frame, since it is only recomputed
				// below.
				float tempAcc = (Time.fixedDeltaTime/1.65f) * (myNormAngle/inertia);
									
				// Maps the z rotation into -180..180, so 350 becomes -10.
				if(myAngle >= 180)
					myNormAngle = myAngle - 360;
				else
					myNormAngle = myAngle;		
				if(directionForward && (myNormAngle < -0.1f))
					if(globalSpeed > 2)
						globalSpeed += tempAcc/1.5f;		
				if(!directionForward && (myNormAngle > 0.1f))
					if(globalSpeed > 2)
						globalSpeed -= tempAcc/1.5f;
				if(directionForward && (myNormAngle > 0.1f))
					globalSpeed += tempAcc/1.2f;
				if(!directionForward && (myNormAngle < -0.1f))
					globalSpeed -= tempAcc/1.2f;					
				globalSpeed = Mathf.Clamp(globalSpeed, 0.0f, maxSpeed);
			}
			
			// Maps 0..maxSpeed onto -240..55 degrees; with maxSpeed 100 and speed 50 the angle is
			// -92.5.
			pointerAngle = (globalSpeed*295/maxSpeed)- 240;
			updateSpeedPointer(pointerAngle);
			
			float distance = Time.smoothDeltaTime * globalSpeed * 0.60f;
			TrainMgrMain.moveTrain(distance);
		}
	}		
}

/*
 * Places this object at y 0 on EnteringCave2 and at y -100 on ExitingCave2, the same pair
 * CameraTrigger uses for its spotlight fade.
 */
using UnityEngine;

[System.Serializable]
public class HideCaveTwoInner : MonoBehaviour {
	public virtual void  Awake (){
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCave2");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingCave2");
	
	}
	
	public virtual void  EnteringCave2 (){
 		
 		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;

	}	
	
	public virtual void  ExitingCave2 (){
 		
 		Vector3 pos = transform.position;
		pos.y = -100;
		transform.position = pos;

	}	
	
}

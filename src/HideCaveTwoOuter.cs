/*
 * Places this object at y 0 on ApproachingCave2, and at y -100 on AwayFromCave2 or EnteringCave1.
 * For the Cave2 pair this is the reverse of HideCaveOne; x and z are kept.
 */
using UnityEngine;

[System.Serializable]
public class HideCaveTwoOuter : MonoBehaviour {
	public virtual void  Awake (){
		NotificationCenter.DefaultCenter().AddObserver(this,"ApproachingCave2");
		NotificationCenter.DefaultCenter().AddObserver(this,"AwayFromCave2");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCave1");
	
	}
	
	public virtual void  ApproachingCave2 (){
 		
 		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;

	}	
	
	public virtual void  AwayFromCave2 (){
 		
 		Vector3 pos = transform.position;
		pos.y = -100;
		transform.position = pos;

	}	
	
	public virtual void  EnteringCave1 (){
 		
 		Vector3 pos = transform.position;
		pos.y = -100;
		transform.position = pos;

	}	

	
}

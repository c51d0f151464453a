using UnityEngine;

[System.Serializable]
public class HideCaveTwoOuter : MonoBehaviour {
	public virtual void  Awake (){
		NotificationCenter.DefaultCenter().AddObserver(this,"ApproachingCave2");
		NotificationCenter.DefaultCenter().AddObserver(this,"AwayFromCave2");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCave1");
	
	}
	
	public virtual void  ApproachingCave2 (){
 		
		float newY = 0;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}	
	
	public virtual void  AwayFromCave2 (){
 		
		float newY = -100;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}	
	
	public virtual void  EnteringCave1 (){
 		
		float newY = -100;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}	

	
}

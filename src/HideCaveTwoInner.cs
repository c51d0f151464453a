using UnityEngine;

[System.Serializable]
public class HideCaveTwoInner : MonoBehaviour {
	public virtual void  Awake (){
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCave2");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingCave2");
	
	}
	
	public virtual void  EnteringCave2 (){
 		
		float newY = 0;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}	
	
	public virtual void  ExitingCave2 (){
 		
		float newY = -100;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}	
	
}

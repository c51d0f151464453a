using UnityEngine;

[System.Serializable]
public class HideAquaMid : MonoBehaviour {
	public virtual void  Awake (){
	
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringAquaTrack");
		NotificationCenter.DefaultCenter().AddObserver(this,"LeavingAquaTrack");
	
	}
	
	public virtual void  EnteringAquaTrack (){
 		
		float newY = 0;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}	
	
	public virtual void  LeavingAquaTrack (){
 		
		float newY = -100;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}		
	
}

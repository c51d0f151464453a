/*
 * Moves this object to y 0 on EnteringAquaTrack and to y -100 on LeavingAquaTrack. The x and z
 * coordinates are left unchanged.
 */
using UnityEngine;

[System.Serializable]
public class HideAquaMid : MonoBehaviour {
	public virtual void  Awake (){
	
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringAquaTrack");
		NotificationCenter.DefaultCenter().AddObserver(this,"LeavingAquaTrack");
	
	}
	
	public virtual void  EnteringAquaTrack (){
 		
 		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;

	}	
	
	public virtual void  LeavingAquaTrack (){
 		
 		Vector3 pos = transform.position;
		pos.y = -100;
		transform.position = pos;

	}		
	
}

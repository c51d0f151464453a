/*
 * Moves this object between y 0 and y -100 in response to four notifications. ApproachingCave2 and
 * EnteringAquaTrack lower it, and AwayFromCave2 and LeavingAquaTrack raise it. Only the aqua track
 * pair also stops and restarts the smoke emitter, so smoke keeps emitting while the object is
 * lowered after ApproachingCave2.
 */
using UnityEngine;

[System.Serializable]
public class HideCaveOne : MonoBehaviour {
	public	GameObject smoke;
	public virtual void  Awake (){
		NotificationCenter.DefaultCenter().AddObserver(this,"ApproachingCave2");
		NotificationCenter.DefaultCenter().AddObserver(this,"AwayFromCave2");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringAquaTrack");	
		NotificationCenter.DefaultCenter().AddObserver(this,"LeavingAquaTrack");	
	}
	
	public virtual void  ApproachingCave2 (){
 		
 		Vector3 pos = transform.position;
		pos.y = -100;
		transform.position = pos;
		
		Debug.Log("Should be Approaching cave 2 and hiding cave 1");

	}	
	
	public virtual void  AwayFromCave2 (){
 		
 		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;

	}	

	public virtual void  EnteringAquaTrack (){
 		
 		Vector3 pos = transform.position;
		pos.y = -100;
		transform.position = pos;
		((ParticleEmitter)smoke.GetComponent(typeof(ParticleEmitter))).emit = false;

	}	
	
	public virtual void  LeavingAquaTrack (){
 		
 		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;
		((ParticleEmitter)smoke.GetComponent(typeof(ParticleEmitter))).emit = true;

	}	

	
	
	
}

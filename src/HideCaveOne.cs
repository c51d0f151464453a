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
 		
		float newY = -100;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;
		
		Debug.Log("Should be Approaching cave 2 and hiding cave 1");

	}	
	
	public virtual void  AwayFromCave2 (){
 		
		float newY = 0;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}	

	/// <summary>
	/// Hiding cave 1 also stops its smoke, which would otherwise keep emitting where the cave was.
	/// </summary>
	public virtual void  EnteringAquaTrack (){
 		
		float newY = -100;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;
		((ParticleEmitter)smoke.GetComponent(typeof(ParticleEmitter))).emit = false;

	}	
	
	public virtual void  LeavingAquaTrack (){
 		
		float newY = 0;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;
		((ParticleEmitter)smoke.GetComponent(typeof(ParticleEmitter))).emit = true;

	}	

	
	
	
}

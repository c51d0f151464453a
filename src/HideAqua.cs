/*
 * Moves this object to y 0 on EnteringAquaTunnel and to y -100 on ExitingAquaTunnel. Only the
 * height changes; x and z keep their values.
 */
using UnityEngine;

[System.Serializable]
public class HideAqua : MonoBehaviour {
	public virtual void  Awake (){

	
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringAquaTunnel");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingAquaTunnel");

	
	}
	
	public virtual void  EnteringAquaTunnel (){
 		
 		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;

	}	
	
	public virtual void  ExitingAquaTunnel (){
 		
 		Vector3 pos = transform.position;
		pos.y = -100;
		transform.position = pos;

	}		

	
}

/*
 * Moves this object to y 0 on YetiOn and to y -100 on YetiOff. Only the height changes.
 */
using UnityEngine;

[System.Serializable]
public class HideYeti : MonoBehaviour {
	public virtual void  Awake (){
		NotificationCenter.DefaultCenter().AddObserver(this,"YetiOn");
		NotificationCenter.DefaultCenter().AddObserver(this,"YetiOff");	
	}
	
	public virtual void  YetiOn (){
 		
 		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;

	}	
	
	public virtual void  YetiOff (){
 		
 		Vector3 pos = transform.position;
		pos.y = -100;
		transform.position = pos;

	}	

	
	
	
}

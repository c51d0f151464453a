using UnityEngine;

[System.Serializable]
public class HideYeti : MonoBehaviour {
	public virtual void  Awake (){
		NotificationCenter.DefaultCenter().AddObserver(this,"YetiOn");
		NotificationCenter.DefaultCenter().AddObserver(this,"YetiOff");	
	}
	
	public virtual void  YetiOn (){
 		
		float newY = 0;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}	
	
	public virtual void  YetiOff (){
 		
		float newY = -100;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}	

	
	
	
}

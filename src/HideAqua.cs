using UnityEngine;

[System.Serializable]
public class HideAqua : MonoBehaviour {
	public virtual void  Awake (){

	
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringAquaTunnel");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingAquaTunnel");

	
	}
	
	public virtual void  EnteringAquaTunnel (){
 		
		float newY = 0;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}	
	
	public virtual void  ExitingAquaTunnel (){
 		
		float newY = -100;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}		

	
}

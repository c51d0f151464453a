using UnityEngine;

[System.Serializable]
public class HideMountainStuff : MonoBehaviour {
	public	Material stars;
	public	Material water;
	public virtual void  Awake (){
		// The star sky is set at load so the scene never starts with the water skybox.
		RenderSettings.skybox = stars;
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringAquaTunnel");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingAquaTunnel");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCrystalCave");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingCrystalCave");
	
	}
	
	public virtual void  EnteringAquaTunnel (){
 		
		float newY = -100;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}	
	
	public virtual void  ExitingAquaTunnel (){
 		
		float newY = 0;
 		Vector3 pos = transform.position;
		pos.y = newY;
		transform.position = pos;

	}	

	
	public virtual void  ExitingCrystalCave (){
		RenderSettings.skybox = stars;
	

	}	

	
	public virtual void  EnteringCrystalCave (){
		RenderSettings.skybox = water;

	}	
}

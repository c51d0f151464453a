/*
 * Lowers this object to y -100 in the aqua tunnel and raises it to y 0 on leaving. It also swaps
 * the scene skybox: stars outside the crystal cave and water inside it.
 */
using UnityEngine;

[System.Serializable]
public class HideMountainStuff : MonoBehaviour {
	public	Material stars;
	public	Material water;
	public virtual void  Awake (){
		// Setting stars at load gives the skybox a known starting value before any notification
		// arrives.
		RenderSettings.skybox = stars;
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringAquaTunnel");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingAquaTunnel");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnteringCrystalCave");
		NotificationCenter.DefaultCenter().AddObserver(this,"ExitingCrystalCave");
	
	}
	
	public virtual void  EnteringAquaTunnel (){
 		
 		Vector3 pos = transform.position;
		pos.y = -100;
		transform.position = pos;

	}	
	
	public virtual void  ExitingAquaTunnel (){
 		
 		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;

	}	

	
	public virtual void  ExitingCrystalCave (){
		RenderSettings.skybox = stars;
	

	}	

	
	public virtual void  EnteringCrystalCave (){
		RenderSettings.skybox = water;

	}	
}

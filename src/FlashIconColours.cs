using UnityEngine;

/// <summary>
/// Flashes the renderer colour while coal is empty and stops on GotMoreCoal. The colour is left
/// wherever the flash stopped.
/// </summary>
[System.Serializable]
public class FlashIconColours : MonoBehaviour {
	
	public bool flash ;
	public Color colorStart = Color.red;              //Set a colour for the renderer to start at
    public Color colorEnd = Color.green;              //Set a colour for the renderer to transition to
    public float iNduration = 1.0f;                   //Set a duration time for transitioning between colours
	
	public virtual void  Awake (){
		NotificationCenter.DefaultCenter().AddObserver(this, "NoMoreCoal");
		NotificationCenter.DefaultCenter().AddObserver(this, "GotMoreCoal");
	}
	
	public virtual void  Start (){
		flash = false ;
	}
	
	public virtual void  GotMoreCoal (){
		flash = false ;
	}
	
	public virtual void  NoMoreCoal (){
		flash = true ;
	}
	
	public virtual void  Update (){
		if(flash){
			// PingPong divided by the duration gives a value from 0 to 1 and back, so one full
			// cycle takes twice iNduration. A duration of zero would divide by zero.
			float lerp = Mathf.PingPong(Time.time, iNduration) / iNduration;              //Calculate a lerp value to decide colour
    		renderer.material.color = Color.Lerp(colorStart, colorEnd, lerp);
		}
	}
}

/*
 * Refills coal while this object is in the CoalTrigger area and globalSpeed is under 1. The
 * trigger callbacks keep inCoalArea current. Update starts Refuel once and animates the coal level
 * while SetGlobalSpeed reports no coal. After iNduration seconds, Refuel sets haveCoal back to
 * true, which ends the animation, and then posts GotMoreCoal.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CoalTriggerScript : MonoBehaviour {
	public	GameObject mySpeed;
	public	bool inCoalArea;
	public	bool gotCoal;
	public	AudioClip sound;
	public	bool startedRefueling;
	public	GameObject coalObj;
	public	float lerpVal;
	public	float startVal;
	public	float endVal;
	public	float iNduration = 5;
	public	float t;
	public virtual void  Start (){
		inCoalArea = false;
		
		startedRefueling = false;
		
		
		gotCoal =true;
		
		t = 0;
	}
	
	public virtual void  OnTriggerEnter ( Collider other   ){
		if(other.name == "CoalTrigger") {
			inCoalArea = true;
		}
		
	}
	
	public virtual void  OnTriggerExit ( Collider other   ){
		if( other.name == "CoalTrigger") {
			inCoalArea = false;
		}
		
	}
		
	/// <summary>
	/// The startedRefueling flag keeps Update from starting a second coroutine during the wait,
	/// which lasts as long as the iNduration lerp that Update runs.
	/// </summary>
	public virtual IEnumerator  Refuel (){
		startedRefueling = true;
		audio.PlayOneShot(sound);
		t = 0;
		yield return new WaitForSeconds (iNduration);  
		((SetGlobalSpeed)mySpeed.GetComponent(typeof(SetGlobalSpeed))).haveCoal = true;		
		gotCoal =true;
		startedRefueling = false;
		
		((coalScript)coalObj.GetComponent(typeof(coalScript))).messagedNoMoreCoal = false;
		
		NotificationCenter.DefaultCenter().PostNotification(this, "GotMoreCoal");
	}
		
	public virtual void  Update (){
		
		float globalSpeed = ((SetGlobalSpeed)mySpeed.GetComponent(typeof(SetGlobalSpeed))).globalSpeed;
		if((inCoalArea == true) && (globalSpeed < 1) ) {
			
			gotCoal = ((SetGlobalSpeed)mySpeed.GetComponent(typeof(SetGlobalSpeed))).haveCoal;
				
				
			if(gotCoal == false) {
				
				//set lerp anim for coal depleting
				if(startedRefueling == false){
					// StartCoroutine runs Refuel up to its first yield immediately, so t is
					// already reset to 0 before the lerp below reads it.
					StartCoroutine(Refuel());
				}
				
				// Mathf.Lerp clamps t, so once t passes 1 the level holds at endVal.
				lerpVal = Mathf.Lerp(startVal, endVal, t);
				

				if (t < 1) {
					t += Time.deltaTime / iNduration;
				}

				
				((coalScript)coalObj.GetComponent(typeof(coalScript))).coalLeft=lerpVal;
				
				
				// A level of 100 gives a height of 1.1; for example, lerpVal 50 gives a y scale of
				// 0.55.
				float newScaleY = 1.1f * (lerpVal/100);
	   			Vector3 		coalScale					= coalObj.transform.localScale;
							  	coalScale.y 					= newScaleY;	
				  						coalObj.transform.localScale = coalScale;
			}
				
				
				
		}
	}
	
}

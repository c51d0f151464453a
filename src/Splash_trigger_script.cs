/*
 * Plays a two-stage splash at any collider that enters this trigger, with no name check. Splash
 * parents mySplashParticles to the collider's transform and emits for 0.4 seconds, then does the
 * same with mySurfaceSplashParticles.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Splash_trigger_script : MonoBehaviour {
	public	GameObject mySplashParticles;
	public	GameObject mySurfaceSplashParticles;
	public virtual IEnumerator  Splash ( Transform splashPos   ){
 		
 		// Reparenting keeps the world position, so localPosition and localRotation are then zeroed
 		// to snap the emitter onto splashPos. A second entry during the 0.8 s run moves both
 		// emitters to the newer collider.
 		mySplashParticles.transform.parent = null;
 		mySplashParticles.transform.parent = splashPos;
 		mySplashParticles.transform.localPosition = new Vector3(0,0,0);
 		mySplashParticles.transform.localRotation = Quaternion.identity;
 		
 		((ParticleEmitter)mySplashParticles.GetComponent(typeof(ParticleEmitter))).emit = true;
		
 		yield return new WaitForSeconds(0.4f);
 		((ParticleEmitter)mySplashParticles.GetComponent(typeof(ParticleEmitter))).emit = false;
 		
 		
 		mySurfaceSplashParticles.transform.parent = null;
 		mySurfaceSplashParticles.transform.parent = splashPos;
 		mySurfaceSplashParticles.transform.localPosition = new Vector3(0,0,0);
 		mySurfaceSplashParticles.transform.localRotation = Quaternion.identity;
 		
 		((ParticleEmitter)mySurfaceSplashParticles.GetComponent(typeof(ParticleEmitter))).emit = true;
		
 		yield return new WaitForSeconds(0.4f);
 		((ParticleEmitter)mySurfaceSplashParticles.GetComponent(typeof(ParticleEmitter))).emit = false;
 	}
	
	
	public virtual void  OnTriggerEnter ( Collider other   ){
		StartCoroutine(Splash(other.transform));
	}
	
}

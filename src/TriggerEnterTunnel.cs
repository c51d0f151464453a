/*
 * When Train_collider enters, stops the smoke emitter and plays Sound, skipping the sound if the
 * AudioSource is already playing. Any collider leaving turns the smoke back on.
 */
using UnityEngine;

[System.Serializable]
public class TriggerEnterTunnel : MonoBehaviour {
	public	AudioClip Sound;
	public	GameObject smoke;
	public virtual void  OnTriggerEnter ( Collider other   ){
 		if(other.name=="Train_collider") {
 			if(!audio.isPlaying) audio.PlayOneShot(Sound); 
 			((ParticleEmitter)smoke.GetComponent(typeof(ParticleEmitter))).emit = false;
		}
 			
 	}
	
	public virtual void  OnTriggerExit (){
 		((ParticleEmitter)smoke.GetComponent(typeof(ParticleEmitter))).emit = true;
 	}

}

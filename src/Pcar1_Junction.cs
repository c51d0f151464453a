/*
 * When this collider enters a trigger named "Junction_Trigger", plays a junction clip with pitch
 * and volume taken from the global speed at that moment.
 */
using System;
using UnityEngine;

[Serializable]
public class Pcar1_Junction : MonoBehaviour
{
	public GameObject mySpeed;
	public AudioClip myClip;
	public float volumeMultiplier = 1.0f;
	
	public virtual void  OnTriggerEnter(Collider other)
	{
		if ((other.name == "Junction_Trigger")) {
			CrossingJunction();
		}
	}
	
	public virtual void  CrossingJunction()
	{
		if (!audio.isPlaying) {
			audio.PlayOneShot(myClip);
			var scaledSpeed = ((SetGlobalSpeed) this.mySpeed.GetComponent("SetGlobalSpeed")).globalSpeed / 20f;
			// Example: speed 26 gives scaledSpeed 1.3, so pitch 1.3 and, with multiplier 1, volume
			// 0.2. Pitch caps at 1.5 from speed 30.
			audio.pitch = Mathf.Clamp(scaledSpeed, 1, 1.5f);
			audio.volume = Mathf.Clamp(scaledSpeed * volumeMultiplier / 6.5f, 0, 1f);
		}
	}
}

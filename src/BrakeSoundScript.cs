/*
 * Plays a brake sound while the red stop button is held, driven by the "RedStopButton" and
 * "RedStopReleased" notifications. Each frame it sets the volume from the averaged speed that a
 * PuffsScript on myPuffSoundObj publishes.
 */
using System;
using UnityEngine;

[Serializable]
public class BrakeSoundScript : MonoBehaviour
{
	public AudioClip myClip;
	public float myTrainSpeed;
	public GameObject myPuffSoundObj;
	public float factor = 1.0f;
	
	public virtual void  Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "RedStopButton");
		NotificationCenter.DefaultCenter().AddObserver(this, "RedStopReleased");
	}
	
	public virtual void  RedStopButton()
	{
		if (!audio.isPlaying) {
			audio.Play();
		}
	}
	
	public virtual void  RedStopReleased()
	{
		if (audio.isPlaying) {
			audio.Stop();
		}
	}
	
	public virtual void  Update()
	{
		myTrainSpeed = ((PuffsScript) myPuffSoundObj.GetComponent("PuffsScript")).myAveragedSpeed;
		// With factor 1, the averaged speed is used directly as the volume, capped at 1.
		audio.volume = Mathf.Clamp(myTrainSpeed / factor, 0, 1f);
	}
}

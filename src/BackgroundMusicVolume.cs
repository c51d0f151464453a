/*
 * Plays background music chosen by cycling or by top-button notifications, and scales its volume
 * with the shared global speed every frame. Start subscribes to "TopButtonPressed", which routes
 * into TopButtonPressed.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class BackgroundMusicVolume : MonoBehaviour
{
	public GameObject globalSpeed;
	public float mySpeed;
	public float factor = 10.0f;
	public AudioClip[] musicTrack;
	public int musicIndex;

	/// <summary>
	/// Cycles musicIndex through 0, 1, 2, 3 and back to 0. Index 3 is a silent slot that stops
	/// playback, so musicTrack is read only at indices 0 to 2.
	/// </summary>
	public virtual void  ChangeTrack()
	{
		musicIndex++;
		
		if ((musicIndex > 3)) {
			musicIndex = 0;
		}
		
		
		if ((musicIndex < 3)) {
			audio.clip = musicTrack[musicIndex];
			audio.Play();
		}
		
		
		if (((musicIndex == 3) && audio.isPlaying)) {
			audio.Stop();
		}
	}
	
	public virtual void  TopButtonPressed(Notification notification)
	{
		// Data 2, 3 and 4 select clips 0, 1 and 2, data 5 stops playback, and data 7 posts
		// "SlideWebGui".
		if (RuntimeServices.EqualityOperator(notification.data, 2)) {
			audio.clip = musicTrack[0];
			audio.Play();
		}
		
		
		if (RuntimeServices.EqualityOperator(notification.data, 3)) {
			audio.clip = musicTrack[1];
			audio.Play();
		}
		
		
		if (RuntimeServices.EqualityOperator(notification.data, 4)) {
			audio.clip = musicTrack[2];
			audio.Play();
		}
		
		
		if ((RuntimeServices.EqualityOperator(notification.data, 5) && audio.isPlaying)) {
			audio.clip = musicTrack[0];
			audio.Stop();
		}
		
		
		if ((RuntimeServices.EqualityOperator(notification.data, 7) && audio)) {
			NotificationCenter.DefaultCenter().PostNotification(this, "SlideWebGui");
		}
	}
	
	public virtual void  Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "TopButtonPressed");
	}
	
	public virtual void  Update()
	{
		mySpeed = ((SetGlobalSpeed) globalSpeed.GetComponent("SetGlobalSpeed")).globalSpeed;
		// Example: with factor 10, a speed of 3 gives volume 0.3, and any speed of 5 or more is
		// capped at 0.5.
		audio.volume = Mathf.Clamp(mySpeed / factor, 0, 0.5f);
	}
}

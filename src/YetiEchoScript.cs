/*
 * On each "YetiOn" notification, plays the yeti clip once, skipping it while this source is
 * already playing.
 */
using System;
using UnityEngine;

[Serializable]
public class YetiEchoScript : MonoBehaviour
{
	public AudioClip myYetiSound;
	
	public virtual void  Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "YetiOn");
	}
	
	public virtual void  YetiOn()
	{
		if (!audio.isPlaying) {
			audio.PlayOneShot(myYetiSound);
		}
	}
}

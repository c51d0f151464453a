/*
 * Plays the creak clip on each "Creak" notification, skipping it while this source is already
 * playing so creaks from it do not stack.
 */
using System;
using UnityEngine;

[Serializable]
public class CreakScript : MonoBehaviour
{
	public AudioClip CreakSound;
	
	public virtual void  Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "Creak");
	}
	
	public virtual void  Creak()
	{
		if (!audio.isPlaying) {
			audio.PlayOneShot(CreakSound);
		}
	}
}

/*
 * Plays a random yeti clip on each "YetiTalk" notification. This happens only between "YetiOn" and
 * "YetiOff", and is skipped while this source is still playing.
 */
using System;
using UnityEngine;

[Serializable]
public class YetiTalkScript : MonoBehaviour
{
	public bool yetiSounds;
	public AudioClip[] Sound;
	
	public virtual void  Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "YetiOn");
		NotificationCenter.DefaultCenter().AddObserver(this, "YetiOff");
		NotificationCenter.DefaultCenter().AddObserver(this, "YetiTalk");
		yetiSounds = false;
	}
	
	public virtual void  YetiOn()
	{
		yetiSounds = true;
	}
	
	public virtual void  YetiOff()
	{
		yetiSounds = false;
	}
	
	public virtual void  YetiTalk()
	{
		if ((yetiSounds && !audio.isPlaying)) {
			// Range(0, 6) picks indices 0 to 5, so Sound needs at least six clips.
			var rand1 = UnityEngine.Random.Range(0, 6);
			audio.PlayOneShot(Sound[rand1]);
		}
	}
}

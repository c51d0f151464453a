/*
 * Plays a random baby-orca clip on each "orcaBabyTalk" notification. It does so only between
 * "UnderWaterNoiseStart" and "UnderWaterNoiseStop", and only when this source is not already
 * playing.
 */
using System;
using UnityEngine;

[Serializable]
public class OrcaBabySong : MonoBehaviour
{
	public bool orcaSounds;
	public AudioClip[] Sound;
	
	public virtual void  Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "UnderWaterNoiseStart");
		NotificationCenter.DefaultCenter().AddObserver(this, "UnderWaterNoiseStop");
		NotificationCenter.DefaultCenter().AddObserver(this, "orcaBabyTalk");
		orcaSounds = false;
	}
	
	public virtual void  UnderWaterNoiseStart()
	{
		orcaSounds = true;
	}
	
	public virtual void  UnderWaterNoiseStop()
	{
		orcaSounds = false;
	}
	
	public virtual void  orcaBabyTalk()
	{
		if ((orcaSounds && !audio.isPlaying)) {
			// The integer Range excludes its upper bound, so this picks index 0 to 4 and Sound
			// needs at least five clips.
			var rand1 = UnityEngine.Random.Range(0, 5);
			audio.PlayOneShot(Sound[rand1]);
		}
	}
}

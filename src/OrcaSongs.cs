/*
 * Plays a random orca clip on each "orcaTalk" notification while the underwater flag is on;
 * "UnderWaterNoiseStart" sets that flag and "UnderWaterNoiseStop" clears it. It also runs the
 * "Swim" animation at a fixed speed of 0.61, and skips talking while this source is still playing.
 */
using System;
using UnityEngine;

[Serializable]
public class OrcaSongs : MonoBehaviour
{
	public bool orcaSounds;
	public AudioClip[] Sound;
	public AnimationState myAnimation;
	public float speedScale = 1.0f;
	
	public virtual void  Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "UnderWaterNoiseStart");
		NotificationCenter.DefaultCenter().AddObserver(this, "UnderWaterNoiseStop");
		NotificationCenter.DefaultCenter().AddObserver(this, "orcaTalk");
		orcaSounds = false;
	}
	
	public virtual void  Start()
	{
		myAnimation = animation["Swim"];
		myAnimation.speed = 0.61f;
	}
	
	public virtual void  UnderWaterNoiseStart()
	{
		orcaSounds = true;
	}
	
	public virtual void  UnderWaterNoiseStop()
	{
		orcaSounds = false;
	}
	
	public virtual void  orcaTalk()
	{
		if ((orcaSounds && !audio.isPlaying)) {
			// The integer Range excludes 5, so indices 0 to 4 are chosen and Sound needs at least
			// five clips.
			var rand1 = UnityEngine.Random.Range(0, 5);
			audio.PlayOneShot(Sound[rand1]);
		}
	}
}

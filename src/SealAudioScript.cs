using System;
using UnityEngine;

[Serializable]
public class SealAudioScript : MonoBehaviour
{
	public AudioClip Sound;
	
	public virtual void  Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "SealNoise");
	}
	
	/// <summary>
	/// The sound is skipped while the source is busy, so repeated posts don't overlap.
	/// </summary>
	public virtual void  SealNoise()
	{
		if (!audio.isPlaying) {
			audio.PlayOneShot(Sound);
		}
	}
}

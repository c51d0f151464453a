/*
 * Schedules random underwater animal sounds. While the underwater flag is on, Update starts one
 * coroutine per sound kind that has none pending. Each coroutine waits a random time, then either
 * posts "orcaTalk" or "orcaBabyTalk" or plays a whale clip here. It then clears its flag so the
 * next frame schedules another.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class marineSoundScript : MonoBehaviour
{
	public bool underwater;
	public bool startedPlayingOrca;
	public bool startedPlayingOrcaBaby;
	public bool startedPlayingWhale;
	public AudioClip[] whaleSounds;
	public int whaleSongIndex;
	
	public virtual void  Start()
	{
		startedPlayingOrca = false;
		startedPlayingOrcaBaby = false;
		startedPlayingWhale = false;
		underwater = false;
		NotificationCenter.DefaultCenter().AddObserver(this, "UnderWaterNoiseStart");
		NotificationCenter.DefaultCenter().AddObserver(this, "UnderWaterNoiseStop");
	}
	
	public virtual void  UnderWaterNoiseStart()
	{
		underwater = true;
	}
	
	public virtual void  UnderWaterNoiseStop()
	{
		underwater = false;
	}
	
	public virtual void  WhaleSing()
	{
		if ((underwater && !audio.isPlaying)) {
			// Range(0, 3) picks 0 to 2, so whaleSounds needs at least three clips.
			whaleSongIndex = UnityEngine.Random.Range(0, 3);
			audio.PlayOneShot(whaleSounds[whaleSongIndex]);
		}
	}
	
	/// <summary>
	/// The flag is set before the wait, so Update does not start duplicates. A wait that finishes
	/// after leaving the water still posts, and the orca scripts then check their own flag.
	/// </summary>
	public virtual IEnumerator playOrca()
	{
		startedPlayingOrca = true;
		yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 13f));
		NotificationCenter.DefaultCenter().PostNotification(this, "orcaTalk");
		startedPlayingOrca = false;
	}
	
	public virtual IEnumerator playOrcaBaby()
	{
		startedPlayingOrcaBaby = true;
		yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 13f));
		NotificationCenter.DefaultCenter().PostNotification(this, "orcaBabyTalk");
		startedPlayingOrcaBaby = false;
	}
	
	public virtual IEnumerator playWhale()
	{
		startedPlayingWhale = true;
		yield return new WaitForSeconds(UnityEngine.Random.Range(12f, 40f));
		WhaleSing();
		startedPlayingWhale = false;
	}
	
	public virtual void  Update()
	{
		if (underwater) {
			if (!startedPlayingOrca) {
				StartCoroutine_Auto(playOrca());
			}
			
			if (!startedPlayingOrcaBaby) {
				StartCoroutine_Auto(playOrcaBaby());
			}
			
			if (!startedPlayingWhale) {
				StartCoroutine_Auto(playWhale());
			}
		}
	}
}

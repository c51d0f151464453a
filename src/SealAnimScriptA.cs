using UnityEngine;
using System.Collections;

public class SealAnimScriptA : MonoBehaviour {

	public float sealTimeOffset = 1.0f;

	public AnimationState myAnimation;
	public bool inCaveState = false;

	public float offSetTime;
	
	// Set while a slide is pending, so Update starts one coroutine at a time.
	private bool sliding;
	
	public void Start () {
		// The handlers below carry the same names as these notifications.
		NotificationCenter.DefaultCenter().AddObserver(this, "EnteringCave2");
		NotificationCenter.DefaultCenter().AddObserver(this, "ExitingCave2");
		inCaveState = false;
	}
	
	public void EnteringCave2 () { 
		inCaveState = true;
	}
	
	public void ExitingCave2 () { 
		inCaveState = false;
	}
	
	/// <summary>
	/// Waits up to 2 s, plays Slide and posts SealNoise. After another 0.24 to 1.24 s it posts
	/// SlideSealB, so seal B follows.
	/// </summary>
	public IEnumerator sealSlideA () {
		// Only slides inside cave 2 while no animation is playing.
		if(!animation.isPlaying && inCaveState){
			sliding = true;
			yield return new WaitForSeconds(Random.value*2);
			animation.Play("Slide");
			NotificationCenter.DefaultCenter().PostNotification(this, "SealNoise");
			yield return new WaitForSeconds(0.24f+Random.value);
			NotificationCenter.DefaultCenter().PostNotification(this, "SlideSealB");
			sliding = false;
		}
	}
	
	
	public void Update () {
		// Checked every frame, but no new slide starts while one is pending. The coroutine checks the
		// same condition again.
		if(!animation.isPlaying && inCaveState && !sliding)
			StartCoroutine(sealSlideA());
	}	
}

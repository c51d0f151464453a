/*
 * Tracks whether the train is inside cave 2 through the EnteringCave2 and ExitingCave2
 * notifications. When SlideSealB arrives, it plays the Slide animation, but only inside the cave
 * and only when no animation is already playing.
 */
using UnityEngine;

public class SealAnimScriptB : MonoBehaviour {

	
	public float sealTimeOffset = 1.0f;

	public AnimationState myAnimation;
	public bool inCaveState = false;

	public float offSetTime;
	
	
	public void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this, "EnteringCave2");
		NotificationCenter.DefaultCenter().AddObserver(this, "ExitingCave2");
		NotificationCenter.DefaultCenter().AddObserver(this, "SlideSealB");
		inCaveState = false;
	}

	public void EnteringCave2 () { 
		inCaveState = true;
	}
	public void ExitingCave2 () { 
		inCaveState = false;
	}
	
	public void SlideSealB () { 
		if(!animation.isPlaying && inCaveState){
			animation.Play("Slide");
		}
	}
}

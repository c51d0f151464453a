/*
 * Holds the "SnowPose" animation at one chosen time by sampling it each LateUpdate; NewSnowmanPose
 * picks a new time.
 */
using System;
using UnityEngine;

[Serializable]
public class SnowmanScript : MonoBehaviour
{
	public float snowManPose;
	public AnimationState myAnimation;
	
	public virtual void  Start()
	{
		myAnimation = animation["SnowPose"];
	}
	
	public virtual void  NewSnowmanPose()
	{
		var index = UnityEngine.Random.Range(1, 25);
		// Range(1, 25) yields 1 to 24, so the pose time is 0.04 to 0.96 seconds in 0.04 steps.
		snowManPose = 0.04f * index;
	}
	
	public virtual void  LateUpdate()
	{
		myAnimation.time = snowManPose;
		// The state is enabled only around Sample, so that one frame is evaluated and the clip
		// does not keep running.
		myAnimation.enabled = true;
		animation.Sample();
		myAnimation.enabled = false;
	}
}

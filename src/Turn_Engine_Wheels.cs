/*
 * Each frame, sets the "Turn_Wheels" speed to global speed × smoothed frame time × speedScale. The
 * sign flips when SetGlobalSpeed reports that the train is not going forward, so the engine wheels
 * spin backwards in reverse.
 */
using System;
using UnityEngine;

[Serializable]
public class Turn_Engine_Wheels : MonoBehaviour
{
	public AnimationState myAnimation;
	public float animationSpeed;
	public float speedScale = 1.0f;
	public GameObject mySpeed;
	public bool direction;
	
	public virtual void  Start()
	{
		myAnimation = animation["Turn_Wheels"];
	}
	
	public virtual void  Update()
	{
		animationSpeed = ((SetGlobalSpeed) mySpeed.GetComponent("SetGlobalSpeed")).globalSpeed * Time.smoothDeltaTime;
		direction = ((SetGlobalSpeed) mySpeed.GetComponent("SetGlobalSpeed")).directionForward;
		
		if (direction) {
			myAnimation.speed = animationSpeed * speedScale;
		} else {
			myAnimation.speed = animationSpeed * -speedScale;
		}
	}
}

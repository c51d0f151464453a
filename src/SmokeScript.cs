/*
 * Drives the smoke particles from go-button state and global speed. "GreenGoButton" sets chugging,
 * and Update then pulses emission and size between the start and end values. After release,
 * emission is cut to zero while speed is 1 or more. Once speed drops below 1, the idling branch
 * switches to a thin, slow default puff.
 */
using System;
using UnityEngine;

[Serializable]
public class SmokeScript : MonoBehaviour
{
	public GameObject smoke;
	public bool chugging;
	public bool idling;
	public float valStart;
	public float valEnd;
	public float iNduration = 1;
	public float emission;
	public float size;
	public float sizeStart;
	public float sizeEnd;
	public float defaultSmoke;
	public GameObject mySpeed;
	public float speed;

	public virtual void  Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "GreenGoButton");
		NotificationCenter.DefaultCenter().AddObserver(this, "GreenGoButtonReleased");
	}
	
	public virtual void  Start()
	{
		chugging = false;
		idling = false;
	}
	
	public virtual void  GreenGoButton()
	{
		chugging = true;
		idling = false;
	}
	
	public virtual void  GreenGoButtonReleased()
	{
		chugging = false;
	}
	
	public virtual void  Update()
	{
		speed = ((SetGlobalSpeed) mySpeed.GetComponent("SetGlobalSpeed")).globalSpeed;
		
		if (chugging) {
			// PingPong rises from 0 to iNduration and falls back, so the quotient is a 0 to 1
			// blend repeating every 2 × iNduration seconds. With iNduration 1, emission goes from
			// valStart to valEnd and back every 2 seconds. iNduration must be non-zero.
			var pingPong = Mathf.PingPong(Time.time, iNduration) / iNduration;
			emission = Mathf.Lerp(valStart, valEnd, pingPong);
			size = Mathf.Lerp(sizeStart, sizeEnd, pingPong);
			
			((ParticleEmitter) GetComponent("ParticleEmitter")).minEmission = Mathf.Clamp(emission, 0, valEnd);
			((ParticleEmitter) GetComponent("ParticleEmitter")).maxEmission = Mathf.Clamp(emission, 0, valEnd);
			((ParticleEmitter) GetComponent("ParticleEmitter")).minSize = size;
			((ParticleEmitter) GetComponent("ParticleEmitter")).maxSize = size;
			((ParticleAnimator) GetComponent("ParticleAnimator")).damping = 0.3f;
			// localVelocity is a Vector3 value, so it is copied, changed and written back whole;
			// only y changes, and x and z keep their values.
			var velocity = ((ParticleEmitter) GetComponent("ParticleEmitter")).localVelocity;
			velocity.y = 2.6f;
			((ParticleEmitter) GetComponent("ParticleEmitter")).localVelocity = velocity;
			((ParticleEmitter) GetComponent("ParticleEmitter")).rndVelocity = new Vector3(0.7f, 0.7f, 0.7f);
		}
		
		if (!chugging) {
			// Speed 1 or above with the button released shuts emission off entirely; below 1 the
			// engine counts as idling.
			if (speed >= 1) {
				idling = false;
				((ParticleEmitter) GetComponent("ParticleEmitter")).minEmission = 0;
				((ParticleEmitter) GetComponent("ParticleEmitter")).maxEmission = 0;
			} else {
				idling = true;
			}
		}
		
		// Idling is cleared by the go button, so these values never replace the chugging ones.
		if (idling) {
			((ParticleEmitter) GetComponent("ParticleEmitter")).minEmission = defaultSmoke;
			((ParticleEmitter) GetComponent("ParticleEmitter")).maxEmission = defaultSmoke;
			((ParticleEmitter) GetComponent("ParticleEmitter")).minSize = 0.2f;
			((ParticleEmitter) GetComponent("ParticleEmitter")).maxSize = 0.2f;
			((ParticleAnimator) GetComponent("ParticleAnimator")).damping = 0.9f;
			// Same copy-and-write-back as above, giving a slow upward drift with no random spread.
			var velocity = ((ParticleEmitter) GetComponent("ParticleEmitter")).localVelocity;
			velocity.y = 0.3f;
			((ParticleEmitter) GetComponent("ParticleEmitter")).localVelocity = velocity;
			((ParticleEmitter) GetComponent("ParticleEmitter")).rndVelocity = new Vector3(0, 0, 0);
		}
	}
}

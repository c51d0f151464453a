/*
 * Every 0.03 seconds, maps the global speed to the track-clatter pitch and volume.
 */
using System;
using UnityEngine;

[Serializable]
public class ChangeTrackClatterPitch : MonoBehaviour
{
	public GameObject globalSpeed;
	public float mySpeed;
	
	public virtual void  Start()
	{
		InvokeRepeating("oneSecUpdate", 0.01f, 0.03f);
	}
	
	public virtual void  oneSecUpdate()
	{
		mySpeed = ((SetGlobalSpeed) globalSpeed.GetComponent("SetGlobalSpeed")).globalSpeed / 10;
		// Example: speed 10 gives pitch 1 and volume 0.5. Pitch tops out at 3 from speed 30, and
		// volume reaches 1 from speed 20.
		audio.pitch = Mathf.Clamp(mySpeed, 1, 3);
		audio.volume = Mathf.Clamp(mySpeed / 2f, 0, 1);
	}
}

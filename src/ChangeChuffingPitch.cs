/*
 * Every 0.03 seconds, raises the chuffing pitch with train speed, using a rolling three-sample sum
 * of the global speed.
 */
using System;
using UnityEngine;

[Serializable]
public class ChangeChuffingPitch : MonoBehaviour
{
	public GameObject globalSpeed;
	public float mySpeed;
	public float reading1;
	public float reading2;
	public float reading3;
	public int index;
	
	public virtual void  Start()
	{
		InvokeRepeating("oneSecUpdate", 0.01f, 0.03f);
	}
	
	public virtual void  oneSecUpdate()
	{
		var mod = index % 3;
		
		if ((mod == 0)) {
			reading1 = ((SetGlobalSpeed) globalSpeed.GetComponent("SetGlobalSpeed")).globalSpeed;
		} else if ((mod == 1)) {
			reading2 = ((SetGlobalSpeed) globalSpeed.GetComponent("SetGlobalSpeed")).globalSpeed;
		} else if ((mod == 2)) {
			reading3 = ((SetGlobalSpeed) globalSpeed.GetComponent("SetGlobalSpeed")).globalSpeed;
		}
		
		// Each reading counts as speed/80. A steady speed of 24 gives 72/80 = 0.9, the lowest
		// pitch, and about 34.7 or more hits the 1.3 cap. Slots not yet filled still hold 0.
		mySpeed = (reading1 + reading2 + reading3) / 80;
		audio.pitch = Mathf.Clamp(mySpeed, 0.9f, 1.3f);
		index++;
	}
}

/*
 * Produces the engine puffs and publishes a smoothed speed. While the gas flag is on, Update plays
 * a random puff and clears check, and a coroutine sets check again after a delay that shortens as
 * speed rises. Separately, oneSecUpdate keeps a three-reading rolling sum of the global speed.
 * That sum becomes myAveragedSpeed, which sets this pitch and is read by BrakeSoundScript.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PuffsScript : MonoBehaviour
{
	public float myAveragedSpeed;
	public float reading1;
	public float reading2;
	public float reading3;
	public int index;
	public AudioClip[] puffSounds;
	public AudioClip myClip;
	public bool check;
	public bool onTheGas;
	public GameObject mySpeed;
	public float normalizedSpeed;
	public float animationSpeed;
	public int count;
	
	public virtual void  Awake()
	{
		// Starting true means puffing begins before any go-button notification arrives.
		onTheGas = true;
		NotificationCenter.DefaultCenter().AddObserver(this, "GreenGoButton");
		NotificationCenter.DefaultCenter().AddObserver(this, "GreenGoButtonReleased");
	}
	
	public virtual void  GreenGoButton()
	{
		onTheGas = true;
	}
	
	public virtual void  GreenGoButtonReleased()
	{
		onTheGas = false;
	}
	
	public virtual void  playPuffSound(float delayA)
	{
		// Integer Range gives 0 to 3, so puffSounds needs at least four clips.
		var rand1 = UnityEngine.Random.Range(0, 4);
		myClip = puffSounds[rand1];
		audio.PlayOneShot(myClip);
		
		// Gaps alternate between 80% and 100% of the delay. At speed 10 the delay is 0.75, giving
		// gaps of 0.6 and 0.75 seconds.
		if ((count % 2 == 0)) {
			StartCoroutine_Auto(WaitForIt(delayA * 0.8f));
		} else {
			StartCoroutine_Auto(WaitForIt(delayA));
		}
		
		count++;
	}
	
	public virtual IEnumerator WaitForIt(float delayB)
	{
		yield return new WaitForSeconds(delayB);
		check = true;
	}
	
	public virtual void  Start()
	{
		InvokeRepeating("oneSecUpdate", 0.01f, 0.03f);
		check = true;
		count = 0;
	}
	
	public virtual void  Update()
	{
		if ((check && onTheGas)) {
			animationSpeed = Mathf.Clamp(((SetGlobalSpeed) mySpeed.GetComponent("SetGlobalSpeed")).globalSpeed, 0, 20f);
			// Speed 0 gives a 1.2 second delay, speed 20 or more gives 0.3 seconds, and speed 10
			// gives 0.75 seconds.
			normalizedSpeed = Mathf.Lerp(1.2f, 0.3f, animationSpeed / 20f);
			playPuffSound(normalizedSpeed);
			check = false;
		}
	}
	
	public virtual void  oneSecUpdate()
	{
		var mod = index % 3;
		
		if ((mod == 0)) {
			reading1 = ((SetGlobalSpeed) mySpeed.GetComponent("SetGlobalSpeed")).globalSpeed;
		} else if ((mod == 1)) {
			reading2 = ((SetGlobalSpeed) mySpeed.GetComponent("SetGlobalSpeed")).globalSpeed;
		} else if ((mod == 2)) {
			reading3 = ((SetGlobalSpeed) mySpeed.GetComponent("SetGlobalSpeed")).globalSpeed;
		}
		
		// A steady speed of 30 gives 90/90 = 1.0. The clamp keeps pitch between 0.87 and 1.2.
		myAveragedSpeed = (reading1 + reading2 + reading3) / 90;
		audio.pitch = Mathf.Clamp(myAveragedSpeed, 0.87f, 1.2f);
		index++;
	}
}

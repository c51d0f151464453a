/*
 * Registers with NotificationCenter for two names matching its methods, and starts or stops this
 * object's AudioSource when they arrive.
 */
using UnityEngine;

[System.Serializable]
public class playUnderwater : MonoBehaviour
{
    public virtual void  Start  (){
		NotificationCenter.DefaultCenter().AddObserver(this, "UnderWaterNoiseStart");	  
		NotificationCenter.DefaultCenter().AddObserver(this, "UnderWaterNoiseStop");	

	}
    
	public virtual void UnderWaterNoiseStart ()
	{
		// The isPlaying check keeps a repeated start from restarting the sound from the beginning.
		if (!GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Play();
	}
	    
	public virtual void UnderWaterNoiseStop ()
	{
		if (GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Stop();
	}
}

/*
 * On a tap, plays the click sound unless audio is already playing, then runs AdCamera's
 * IAP_AdClose coroutine.
 */
using UnityEngine;

public class AdClose : MonoBehaviour {
	
	public AudioClip clickSound;
	public GameObject adControlGO;
	
	public void OnMouseDown () {
		if(!(audio.isPlaying))	{
			// Play the sound
			audio.PlayOneShot(clickSound);
		}
		StartCoroutine(((AdCamera)adControlGO.GetComponent(typeof(AdCamera))).IAP_AdClose());			
	}
	
	public void Main (){

	}
}

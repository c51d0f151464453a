/*
 * A coroutine that, with about a 40 percent chance, plays the jump animation and plays the sound
 * twice, 1.2 seconds apart.
 */
using UnityEngine;
using System.Collections;

public class OrcaScript : MonoBehaviour {
	
	public float orcaSpeed = 1.0f;
	public AnimationState myAnimation;
	
	public AudioClip Sound;

	
	public IEnumerator OrcaJump () {
		if(Random.value > 0.60f){
			animation.Play("jump");
			audio.PlayOneShot(Sound);
			yield return new WaitForSeconds(1.2f);
			audio.PlayOneShot(Sound);
		}
	}
}

/*
 * Glides the intro camera from one marker's position to another over a given number of seconds,
 * keeping it aimed at a target, which Update also does every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Intro_Cam_Script : MonoBehaviour {
	public Transform introCamPositionStart;
	public Transform introCamPositionEnd;
	public Transform camLookAtTarget;
	
	public virtual void Update () {
		transform.LookAt( camLookAtTarget );
	}
	
	public virtual IEnumerator StartSeqence(float durationSecs) {
		float tNow = Time.time;
		float tStart = tNow;
		float tEnd = tStart + durationSecs;
		
		while (tNow < tEnd) {
		  // pos runs from 0 to just under 1; SmoothStep applied twice eases harder at both ends,
		  // e.g. pos 0.25 gives 0.156, then about 0.066.
		  float pos = (tNow - tStart)/durationSecs;	
		  transform.position = Vector3.Lerp(introCamPositionStart.position, introCamPositionEnd.position, Mathf.SmoothStep(0, 1, Mathf.SmoothStep(0,1,pos)));	
		  transform.LookAt( camLookAtTarget );
		  yield return null;
		  tNow = Time.time;
		}
		
		// Snaps to the exact end, since the loop stops before pos reaches 1; with a duration of 0
		// the loop never runs, so nothing divides by zero.
		transform.position = Vector3.Lerp(introCamPositionStart.position, introCamPositionEnd.position, 1);	
		transform.LookAt( camLookAtTarget );
	}
}

/*
 * Plays the click sound unless audio is already playing, then runs the zoom controller's close
 * coroutine.
 */
using UnityEngine;
using UnityScript;

[System.Serializable]
public class BB_Close : MonoBehaviour
{
	public AudioClip clickSound;
	public GameObject adControlGO;
	public virtual void OnMouseDown ()
	{
		if (!audio .isPlaying ) audio.PlayOneShot (clickSound);
		StartCoroutine_Auto (adControlGO.GetComponent < Billboard_Zoom > ().BB_AdClose () );
		return;
	}

	public BB_Close ()
	{
	}
	
}

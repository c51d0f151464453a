/*
 * Exposes playChuff to play the AudioSource that RequireComponent guarantees on this object.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class playChuffSound : MonoBehaviour
{
	public virtual void  playChuff()
	{
		audio.Play();
	}
}

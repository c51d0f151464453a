/*
 * Starts this object's audio source playing once when the component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class playEngineChuff : MonoBehaviour
{
	public virtual void  Start()
	{
		audio.Play();
	}
}

/*
 * Starts a Flurry session on Android whenever init is called.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Analytics : MonoBehaviour {
	
	public virtual  void init ()
	{
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
	}
}

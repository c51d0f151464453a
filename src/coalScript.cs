/*
 * Shrinks this object's Y scale as coal is used. Each CoalReduce call removes Time.deltaTime/4.5
 * units and sets the Y scale to 1.1 × coalLeft/100. At zero it flattens the object and posts
 * "NoMoreCoal" once.
 */
using System;
using UnityEngine;

[Serializable]
public class coalScript : MonoBehaviour
{
	public float coalLeft = 50.0f;
	public float scaleVal;
	public float offset;
	public bool messagedNoMoreCoal;
	
	public virtual void  Start()
	{
		messagedNoMoreCoal = false;
	}
	
	public virtual void  CoalReduce()
	{
		// Called once per frame, this burns about one unit every 4.5 seconds, so the starting 50
		// lasts roughly 225 seconds, with the scale starting at 0.55.
		coalLeft -= Time.deltaTime / 4.5f;
		var scaleVal = 1.1f * (coalLeft / 100);
		var coalScale = transform.localScale;
		coalScale.y = scaleVal;
		transform.localScale = coalScale;
		
		if (coalLeft < 0) {
			coalLeft = 0;
			
			if (!messagedNoMoreCoal) {
				NotificationCenter.DefaultCenter().PostNotification(this, "NoMoreCoal");
			}
			
			messagedNoMoreCoal = true;
			var emptyScale = transform.localScale;
			emptyScale.y = 0;
			transform.localScale = emptyScale;
		}
	}
}

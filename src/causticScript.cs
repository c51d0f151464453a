/*
 * Spins this transform about local Y at rotSpeed degrees per second, rebuilding the whole angle
 * each frame with X fixed at 90 and Z at 0.
 */
using System;
using UnityEngine;

[Serializable]
public class causticScript : MonoBehaviour
{
	public float causticRotY;
	public float rotSpeed = 1.0f;
	public Vector3 myAngle;
	
	public virtual void  Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "EnteringAquaTunnel");
		NotificationCenter.DefaultCenter().AddObserver(this, "ExitingAquaTunnel");
	}
	
	public virtual void  Update()
	{
		causticRotY += Time.smoothDeltaTime * rotSpeed;
		myAngle.x = 90f;
		myAngle.y = causticRotY;
		myAngle.z = 0;
		transform.localEulerAngles = myAngle;
	}
}

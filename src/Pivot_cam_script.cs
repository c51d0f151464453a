/*
 * Aims at the target each frame but then forces the local pitch to cameraElevation, -30 degrees by
 * default, keeping only the yaw and roll that LookAt produced.
 */
using UnityEngine;

[System.Serializable]
public class Pivot_cam_script : MonoBehaviour {
	public Transform camLookAtTarget;
	public Vector3 lookAtAngles;
	public float cameraElevation;
	
	public Pivot_cam_script() {
		cameraElevation = -30.0f;
	}
	
	public virtual void Update () {
		transform.LookAt( camLookAtTarget );
		lookAtAngles = transform.localEulerAngles;
		lookAtAngles.x = cameraElevation;
		transform.localEulerAngles = lookAtAngles;
	}
}

using UnityEngine;

[System.Serializable]
public class camera_target : MonoBehaviour {
	// Set the target object where the camera should look
	public Transform camLookAtTarget;
	
	/// <summary>
	/// Re-aimed every frame so the view follows the target as it moves.
	/// </summary>
	public virtual void Update () {
		transform.LookAt( camLookAtTarget );
	}
}

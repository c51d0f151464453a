/*
 * Every 0.03 seconds, sets the Animator speed to the global train speed times speedScale.
 */
using UnityEngine;

public class SetAnimSpeed : MonoBehaviour {

	public float animationSpeed;
	public Animator anim;
	public float speedScale = 1.0f;
	
	public GameObject mySpeed;
	
	public void oneSecUpdate(){
		animationSpeed = mySpeed.GetComponent<SetGlobalSpeed>().globalSpeed;
		anim.speed = animationSpeed * speedScale;
	}
	
	public void Start () {
		// Repeats every 0.03 seconds starting immediately, independent of the frame rate.
		InvokeRepeating("oneSecUpdate", 0, 0.03f);
	}
	
	public void Main () {
		anim = (Animator)GetComponent("Animator");
	}
}

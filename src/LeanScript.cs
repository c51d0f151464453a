/*
 * Tilts the left and right child transforms of a chain of ten nodes according to how sharply the
 * chain bends and how fast the global speed is. Each frame it measures the yaw difference between
 * adjacent nodes and splits it into a left part and a right part, each clamped to gforceClamp. It
 * then scales these by the speed above startLeanSpeed, capped at maxSpeed.
 */
using UnityEngine;

public class LeanScript : MonoBehaviour {
	
	public float[] nodeBend;
	public float[] nodeNormBend;
	public float[] nodeLeftAngle;
	public float[] nodeRightAngle;
	public float myMaxSpeed;
	public GameObject mySpeed;
	
	
	public float startLeanSpeed = 20;
	public float leanAngle = 50;
	public float gforceClamp = 40;
	public float leanMult = 1.0f;
	
	public Transform[] node;
	public Transform[] nodePL;	
	public Transform[] nodePR;	
	
	
	public void Start () {
		myMaxSpeed = mySpeed.GetComponent<SetGlobalSpeed>().maxSpeed;
	}
	
	public void Update (){
		float gs = mySpeed.GetComponent<SetGlobalSpeed>().globalSpeed;
		
		for (int i = 0; i < 9; i++){
			// Wraps the yaw difference into -180..180; for example 10 minus 350 gives -340, which
			// becomes 20.
			nodeBend[i] = node[i].eulerAngles.y - node[i+1].eulerAngles.y;
			if(nodeBend[i] < -180)
				nodeNormBend[i] = nodeBend[i] + 360;
			else
				nodeNormBend[i] = nodeBend[i];
			if(nodeBend[i] > 180)
				nodeNormBend[i] = nodeBend[i] - 360;
			nodeLeftAngle[i] = Mathf.Clamp(nodeNormBend[i], 0, gforceClamp);
			nodeRightAngle[i] = Mathf.Clamp(nodeNormBend[i], -gforceClamp, 0);
			float leftLean = (nodeLeftAngle[i] * Mathf.Clamp(((gs - startLeanSpeed) * leanMult),0,myMaxSpeed) * (leanAngle/75000));			
			Quaternion tq = nodePL[i].localRotation;
			// Writes the lean straight into the quaternion's x component, keeping y, z and w,
			// rather than building a rotation from an angle.
			nodePL[i].localRotation = new Quaternion(leftLean,tq.y,tq.z,tq.w);
			float rightLean = (nodeRightAngle[i] * Mathf.Clamp(((gs - startLeanSpeed) * leanMult),0,myMaxSpeed) * (leanAngle/75000));
			tq = nodePR[i].localRotation;
			nodePR[i].localRotation = new Quaternion(rightLean,tq.y,tq.z,tq.w);
		}
		// The tenth node has no following node to compare with, so it reuses the ninth bend.
		float lastLeftLean = (nodeLeftAngle[8] * Mathf.Clamp(((gs - startLeanSpeed) * leanMult),0,myMaxSpeed) * (leanAngle/75000));
		Quaternion tqa = nodePL[9].localRotation;
		nodePL[9].localRotation = new Quaternion(lastLeftLean,tqa.y,tqa.z,tqa.w);
		float lastRightLean = (nodeRightAngle[8] * Mathf.Clamp(((gs - startLeanSpeed) * leanMult),0,myMaxSpeed) * (leanAngle/75000));
		Quaternion tqaa = nodePR[9].localRotation;
		nodePR[9].localRotation = new Quaternion(lastRightLean,tqaa.y,tqaa.z,tqaa.w);
	}
}

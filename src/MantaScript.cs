/*
 * Moves the object along a fixed spline by arc length at splineSpeed units per second, restarting
 * near the start past maxLength, and faces it along the curve's tangent with x position and z
 * rotation mirrored.
 */
using UnityEngine;

public class MantaScript : MonoBehaviour {
	
	
	public ArcLengthSpline mantaSpline;
	
	public float maxLength = 118.135f;
	public double pos = 0;
	public float splineSpeed = 1.0f;
	
	
	public void Start () {
		mantaSpline = new Manta_curve__Manta_curveShape();
	}
	public void Update () {
	
		pos = pos + Time.smoothDeltaTime*splineSpeed;
		if(pos > maxLength) { 
			pos = 0.01f;
		}
				
		SpaceCurveValue p = mantaSpline.interpolate(pos);
		Vector3 euler = TrainGeometry.getEulerAngles(p.Pdot);
		euler.z = -euler.z;
		transform.eulerAngles = euler;
		p.P.x = p.P.x*-1;
		transform.position = p.P;
	}
}

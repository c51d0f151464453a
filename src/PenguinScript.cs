/*
 * Moves the object along one of two penguin splines at forwardSpeed units per second, wrapping
 * near the start past maxLength, and faces it along the tangent with x position and z rotation
 * mirrored.
 */
using UnityEngine;

public class PenguinScript : MonoBehaviour {
	
	
	public ArcLengthSpline penguinSpline;
	public ArcLengthSpline penguinSpline1;
	public ArcLengthSpline penguinSpline2;
	public int whichSpline = 1;
	
	public float maxLength = 222.98f;
	public double pos = 0;
	public double forwardSpeed = 5.0f;
	
	
	public void Start () {
		penguinSpline1 = new Penguin_Curves__curve_PenguinAShape();
		penguinSpline2 = new Penguin_Curves__curve_PenguinBShape();
		
		penguinSpline = penguinSpline1;
		
		// The spline is chosen once in Start, so later changes to whichSpline have no effect;
		// values other than 1 or 2 keep the first spline.
		switch(whichSpline){		
			case 1: penguinSpline = penguinSpline1;
			break;
			case 2: penguinSpline = penguinSpline2;
			break;
		}
	}
	public void Update () {
	
		pos = pos + Time.smoothDeltaTime*forwardSpeed;
		if(pos > maxLength) { 
			pos = 0.001f;
		}
				
		SpaceCurveValue p = penguinSpline.interpolate(pos);
		Vector3 euler = TrainGeometry.getEulerAngles(p.Pdot);
		euler.z = -euler.z;
		transform.eulerAngles = euler;
		p.P.x = p.P.x*-1;
		transform.position = p.P;
	}
}

/*
 * Moves the object along one of two shark splines at one arc-length unit per second, wrapping to
 * 0.01 past maxLength, and faces it along the tangent with x position and z rotation mirrored.
 */
using UnityEngine;

public class SharkScript : MonoBehaviour {
	
	
	public ArcLengthSpline sharkSpline;
	public ArcLengthSpline sharkSpline1;
	public ArcLengthSpline sharkSpline2;
	
	public int whichSpline = 1;
	
	public float maxLength = 292.0f;
	public double pos = 0;
	
	public void Start () { 
		sharkSpline1 = new Shark_curve__Shark_curveShape();
		sharkSpline2 = new Shark_curve_B__Shark_curve_BShape();
		
		sharkSpline = sharkSpline1;		
	}
	
	public void Update () {
	  
		// The spline is chosen every frame, so whichSpline can be switched while running; pos
		// carries over to the new spline.
		switch(whichSpline){
			case 1: sharkSpline = sharkSpline1;
			break;
			case 2: sharkSpline = sharkSpline2;
			break;
		}
		
		pos = pos + Time.smoothDeltaTime;
		if(pos > maxLength) {
			pos = 0.01f;
		}
				
		SpaceCurveValue p = sharkSpline.interpolate(pos);
		Vector3 euler = TrainGeometry.getEulerAngles(p.Pdot);
		euler.z = -euler.z;
		transform.eulerAngles = euler;
		p.P.x = p.P.x*-1;
		transform.position = p.P;
	}
}

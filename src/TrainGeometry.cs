using UnityEngine;

[System.Serializable]
public class TrainGeometry {
	public TrainGeometry() {
	}

	public static Vector3 getEulerAngles(Vector3 Pdot) {
		// Pdot is treated as a unit vector; the pitch goes in z and the heading in y, both put
		// into the range 0 to 360.
		float ax = Mathf.Asin(Pdot.y)*Mathf.Rad2Deg;  // x rotation, angle vertical, conversion to degrees
		if (ax < 0) ax += 360f;
			
		float ay = Mathf.Atan2(Pdot.z, Pdot.x)*Mathf.Rad2Deg;  // y rotation, angle horizontal, conversion to degrees
		if (ay < 0) ay += 360f;

		return new Vector3(0, ay, ax);
	}

	public static Matrix4x4 getTRS(SpaceCurveValue pt) {
		//x should be inverted to align with Unity coords
		Vector3 position = new Vector3( -pt.P.x, pt.P.y, pt.P.z);

		Quaternion rotation = Quaternion.Euler(getEulerAngles(pt.Pdot));

		Vector3 scale = new Vector3(1, 1, 1);

		return Matrix4x4.TRS(position, rotation, scale);
	}

	/// <summary>
	/// unitVector3 returns a unit-length vector that has the direction of V
	/// </summary>
	/// <param name="V">the input Vector3, any length but must not be all zeroes</param>
	/// <returns>a Vector3 of unit length with the same direction as V</returns>
	public static Vector3 unitVector3(Vector3 V) {
		float mag = V.magnitude;
		if (mag == 0)
			throw new System.Exception("unexpected zero vector magnitude");

		return V/mag;
	}

	/// <summary>
	/// Returns an array of vector lengths in 2D space (xz plane), lengths accumulate -- the elements represent the total 
	/// 	distance of paths from the start of the curve to the corresponding vector
	/// </summary>
	/// <param name="pts">a Vector2 array of points in 2D space</param>
	/// <returns>the float array with accumlated lengths</returns>
	public static float[] accVecLengths2D(Vector2[] pts) {
		float[] retArr;
		// With fewer than two points this returns a single 0.
		if (pts.Length < 2) { //dummy
			retArr = new float[1];
			return retArr;
		}

		float[] accLens = new float[pts.Length];
		float totalLen = 0;
		Vector2 prev = pts[0];
		
		for (int ix = 1; ix < pts.Length; ix++) {
			Vector2 cur = pts[ix];
			totalLen += (cur - prev).magnitude;
			// For points (0,0), (3,4), (3,5) the result is 0, 5, 6.
			accLens[ix] = totalLen;
			prev = cur;
		}

		retArr = accLens;
		return retArr;
	}
}

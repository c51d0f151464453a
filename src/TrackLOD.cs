using System;

// TrackLOD. Track level-of-detail (LOD).

[Serializable]
public class TrackLOD
{
	private float    _vratio;  // ratio of vertical height to arc length
	/// <summary>
	/// Thresholds for the number of sample points, one threshold per array entry.
	/// </summary>
	private float[]  _samples; // thresholds for # of sample points

	public TrackLOD(float vratio, float[] samples)
	{
		_vratio = vratio;
		_samples = samples;
	}

	public virtual float    get_vratio() { return _vratio; }
	public virtual float [] getSamples()  { return _samples; }
}

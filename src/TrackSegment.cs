/*
 * Cuts an arc-length spline into consecutive track segments and links each one to its junctions.
 * setSpline() stages a spline and a start distance in static fields, and it must be called before
 * any segment is built. Each constructor call then takes the staged start as its own start and its
 * dist argument as its end. It also moves the staged start to that end, so successive segments run
 * back to back along the spline.
 */
using System.Collections.Generic;

[System.Serializable]
public class TrackSegment {
	[System.NonSerialized]
	private static ArcLengthSpline _newSpline;
	[System.NonSerialized]
	private static float _newStartDist;
	
	private TrackJunction _fromJunc, _toJunc;
	private string _fromConnName, _toConnName;
	private ArcLengthSpline _spline;
	private int _splineIx;
	private float _startDist;
	private float _endDist;
	private float[] _samples;
	private int _segid;
	private List<TrackPiece> _pieces;

	/// <summary>
	/// Example: after setSpline(s, 0), dist 10 gives 0..10 and then dist 25 gives 10..25, length
	/// 15. A dist equal to the staged start is allowed and gives a zero-length segment.
	/// </summary>
	public TrackSegment(int splineIx, int segid, TrackJunction fromJunc, string fromConnName, TrackJunction toJunc, string toConnName,
			float dist) {
		if (dist < 0 || !(dist <= _newSpline.length))
			throw new System.Exception("track segment start distance out of range");

		if (!(dist >= _newStartDist))
			throw new System.Exception("track segment distances should monotonically increase on spline");

		_segid = segid;
		_splineIx = splineIx;
		_fromJunc = fromJunc;
		_toJunc = toJunc;
		_fromConnName = fromConnName;
		_toConnName = toConnName;
		_spline = _newSpline;
		_startDist = _newStartDist;
		_endDist = dist;
		_newStartDist = dist;
		_pieces = new List<TrackPiece>();

		// The from-end joins with up false and the to-end with up true. The junction's connect()
		// throws if that junction is full or the connection name is already taken.
		if (fromJunc != null)
			fromJunc.connect(this, false, fromConnName);

		if (toJunc != null)
			toJunc.connect(this, true, toConnName);
	}

	/// <summary>
	/// Restarts the chain, on a new or the same spline, from startDist.
	/// </summary>
	public static void setSpline(ArcLengthSpline spline, float startDist) {
		if (startDist < 0 || !(startDist <= spline.length))
			throw new System.Exception("track segment start distance out of range");
		_newSpline = spline;
		_newStartDist = startDist;
	}

	public static ArcLengthSpline getNewSpline() { 	return _newSpline; }

	public virtual TrackJunction getFromJunc() { return _fromJunc; }
	
	public virtual TrackJunction getToJunc() { return _toJunc;	}
	
	public virtual string getFromConnName() { return _fromConnName; }

	public virtual string getToConnName() { return _toConnName; }

	public virtual ArcLengthSpline getSpline() { return _spline; }

	public virtual int getSplineIx() { return _splineIx; }

	public virtual float getStartDist() { return _startDist; }

	public virtual float getEndDist() { return _endDist; }

	public virtual float getLength() { return _endDist - _startDist; }

	public virtual float[] getSamples() { return _samples; }

	public virtual int getId() { return _segid; }

	public virtual int getPieceCount() { return _pieces.Count; }

	public virtual TrackPiece getPiece(int ix) { return _pieces[ix]; }

	/// <summary>
	/// Keeps the array reference as given.
	/// </summary>
	public virtual void addSamples(float[] samples) {
		_samples = samples;
	}

	public virtual TrackPiece addPiece() {
		TrackPiece piece = new TrackPiece();
		_pieces.Add(piece);
		return piece;
	}
}

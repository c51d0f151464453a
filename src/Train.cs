/*
 * Moves a train of rolling stock along track segments: move advances the lead vehicle, records
 * each new segment it enters in a three-entry ring buffer, then moveRear places each following
 * vehicle by walking back through those recorded segments, and positionTrain sets each vehicle's
 * transform from its spline point. The lead is the first vehicle going forward and the last in
 * reverse. setDirection reverses the buffer and every vehicle's up flag together, so the rear can
 * still be traced.
 */
using UnityEngine;

[System.Serializable]
public class Train {
	[System.NonSerialized] 
	private static int RING_BUF_LEN = 3;

	private RollingStock[] _stock;
	private bool _fwd;
	private SegBufEntry[] _segRingBuf;
	private int _bufPtr;
	private int _bufCount;
	private int _numSegments;

	public Train(RollingStock[] stock, SegmentPosition spHead) {
		if (stock.Length < 1)
			throw new System.Exception("a train must have at least one item of rolling stock");

		_stock = stock;
		_fwd = true;
		_segRingBuf = new SegBufEntry[RING_BUF_LEN];

		foreach (RollingStock rs in stock)
			rs.setParent(this);

		setSegPos(spHead);
	}

	public virtual void setSegPos(SegmentPosition spHead) {
		_bufPtr = _bufCount = 0;
		pushSegment(new SegBufEntry(spHead.segment, spHead.up));
		_numSegments = 1;
		// With only one buffered segment, moveRear keeps every trailing vehicle on the lead's
		// segment.
		getLeadVehicle().setSegPos(spHead);
		moveRear(getLeadVehicle());
	}

	public virtual SegmentPosition getSegPos() { return getLeadVehicle().getSegPos(); }

	private void pushSegment(SegBufEntry entry) {
		_segRingBuf[_bufPtr] = entry;
		_bufPtr = (_bufPtr + 1)%RING_BUF_LEN;
		// Once full, each push overwrites the oldest entry and the count stays at three.
		if (++_bufCount > RING_BUF_LEN)
			_bufCount = RING_BUF_LEN;
	}

	private SegBufEntry getSegment(int ix) {
		if (ix >= RING_BUF_LEN)
			throw new System.Exception("reached ring buffer limit getting previous segment");

		// Index 0 is the newest entry, e.g. with _bufPtr 1, ix 2 maps to -2 + 3 = slot 1, the
		// oldest of three.
		ix = _bufPtr - 1 - ix;
		if (ix < 0)
			ix += RING_BUF_LEN;

		return _segRingBuf[ix];
	}

	private void reverseBuf() {
		SegBufEntry[] newBuf = new SegBufEntry[RING_BUF_LEN];
		// Copies newest first, so once _bufPtr is set the former oldest entry, where the new lead
		// sits, becomes index 0; each entry is a struct copy, so flipping up does not touch the
		// old buffer.
		for (int ix = 0; ix < _numSegments; ix++) {
			SegBufEntry sbe = getSegment(ix);
			sbe.up = !sbe.up;
			newBuf[ix] = sbe;
		}
		_segRingBuf = newBuf;
		_bufPtr = _numSegments % RING_BUF_LEN;
		_bufCount = _numSegments;
	}

	/// <summary>
	/// move the train by deltaPos, this is the main method for representing train movement
	/// </summary>
	/// <param name="deltaPos">a positive scalar specifies a displacement in the forward direction, a negative in reverse</param>
	public virtual void move(float deltaPos) {
		RollingStock lead = getLeadVehicle();
		SegmentPosition leadTrackPos = lead.getSegPos() + deltaPos;
		lead.setSegPos(leadTrackPos);

		SegBufEntry currEntry = new SegBufEntry(leadTrackPos.segment, leadTrackPos.up);
		// A new entry is pushed only when segment or direction differ from the newest one.
		if (!currEntry.Equals(getSegment(0)))
			pushSegment(currEntry);	

		_numSegments = moveRear(lead);
		positionTrain();
	}

	private void positionTrain() {
		for (int ix = 0; ix < _stock.Length; ix++) {
			RollingStock rs = _stock[ix];

			SegmentPosition rsSegPos = rs.getSegPos();
			TrackSegment seg = rsSegPos.segment;
			
			ArcLengthSpline spline = seg.getSpline();
			float splinePos = rsSegPos.position + seg.getStartDist();
			SpaceCurveValue pt = spline.interpolate(splinePos);
			Vector3 P = pt.P;
			Vector3 Pdot = pt.Pdot;
			
			//x should be inverted to align with Unity coords
			P = new Vector3(-P.x, P.y, P.z);
			Transform trans = rs.getTransform();
			Vector3 euler = TrainGeometry.getEulerAngles(Pdot);
			if (rsSegPos.up == _fwd)
				euler.y += 180f;
			else
				euler.z = -euler.z;

			trans.eulerAngles = euler; 
			trans.position = P;
		}
	}

	// returns the number of segments the train occupies
	private int moveRear(RollingStock lead) {
		SegBufEntry sbe = getSegment(0);
		TrackSegment seg = sbe.segment;
		float segLen = seg.getLength();

		SegmentPosition leadPos = lead.getSegPos();
		float rearDist = 0;
		// frontPos is the lead's distance from the back end of its segment, measured against its
		// direction of travel.
		float frontPos = sbe.up ? leadPos.position : segLen - leadPos.position;
		int segCount = 0;
		RollingStock prev = lead;

		for (int ix = 1; ix < _stock.Length; ix++) {
			RollingStock rs = _fwd ? _stock[ix] : _stock[_stock.Length - 1 - ix];
			// Coupled vehicle centres are spaced by the sum of their half-lengths, e.g. a lead at
			// 30 on an up segment with half-lengths 6 and 5 puts the next vehicle at 19.
			float hookRear = rearDist + rs.getHalfLength() + prev.getHalfLength();

			while (hookRear > frontPos) {
				// With no older segment recorded, the vehicle is clamped to the far end of the
				// oldest one.
				if (segCount + 1 >= _bufCount) {
					break;
				}
				sbe = getSegment(++segCount);
				seg = sbe.segment;
				segLen = seg.getLength();
				frontPos += segLen;
			}

			rearDist = Mathf.Min(hookRear, frontPos);
			float distFromSegStart = frontPos - rearDist;

			rs.setSegPos(new SegmentPosition(seg, 
				sbe.up ? distFromSegStart : segLen - distFromSegStart, sbe.up));

			prev = rs;
		}

		return segCount + 1;
	}

	public virtual void setDirection(bool fwd) {
		if (fwd != _fwd) {
			reverseBuf();
			_fwd = fwd;

			foreach (RollingStock rs in _stock) {
				SegmentPosition sp = rs.getSegPos();
				sp.up = !sp.up;
				rs.setSegPos(sp);
			}
		}
	}

	public virtual bool changeDirection() {
		setDirection(!_fwd);
		return _fwd;
	}

	public virtual void flip() {
		SegmentPosition leadPos = getSegPos();
		leadPos.up = !leadPos.up;
		// setSegPos resets the buffer to the lead's segment alone.
		setSegPos(leadPos);
	}

	public virtual RollingStock getLeadVehicle() {
		return _fwd ? _stock[0] : _stock[_stock.Length - 1];
	}
}

[System.Serializable]
internal struct SegBufEntry {
	public TrackSegment segment;
	public bool up;

	public SegBufEntry(TrackSegment segment, bool up) {
		this.segment = segment;
		this.up = up;
	}
}

using System;
using UnityEngine;


// GENERIC TYPES & SYMBOLS

[Serializable]
public struct SpaceCurveValue
{
	public Vector3 P;     // position
	public Vector3 Pdot;  // velocity (same direction as position change)
	public Vector3 Pdot2; // acceleration; 
						  // radius-of-curvature R = speed^2/acceleration-perpendicular-to-velocity

	public SpaceCurveValue(Vector3 P, Vector3 Pdot, Vector3 Pdot2)
	{
		this.P     = P;
		this.Pdot  = Pdot;
		this.Pdot2 = Pdot2;
	}
}

//
// network/segment/junction STUFF
//

// Key to either spline or track segment

[Serializable]
public struct SegmentKey
{
	public string splineName;                               // for spline
	public int    segIx;                                    // for either spline or segment

	public SegmentKey(string splineName, int segIx)
	{
		this.splineName = splineName;
		this.segIx      = segIx;
	}
}

//
// JUNCTION
//

// connection of track segment to junction; the structure is used return values
// from junction routines. 
// NOTE ==> You should NEVER issue a statement like: juncConn.segment.upSegment;
// Instead, you should issue: null==juncConn.segment ? null : juncConn.segment.
// upSegment;  because a TrackSegment does not have a default constructor.

[Serializable]
public struct JuncConnection
{
	public string       name;
	public TrackSegment segment;
	public bool         up; // true if we connect to up-side

	public JuncConnection(string name, TrackSegment segment, bool up)
	{
	   this.name    = name;
	   this.segment = segment;
	   this.up      = up;
	}
}

//
// SEGMENT/TRAIN/STOCK POSITION
//

// SegmentPosition. Structure for segment-position bookkeeping. A stock or
// train will have an instance of SegmentPosition to keep track of itself

[Serializable]
public struct SegmentPosition
{
	public TrackSegment segment;
	public float        position; // distance from segment's from-junction
	public bool         up;       // track up direction at given position

	public SegmentPosition(TrackSegment segment, float position, bool up)
	{
		// A null segment keeps position as given; otherwise it is clamped to [0, length].
		if(null != segment)
		{
			var length = segment.getLength();

			if(position < 0)
				position = 0;
			else if(position > length)
				position = length;
		}

		this.segment   = segment;
		this.position  = position;
		this.up        = up;
	}

	// interpolate()
	// Calculates position along existing track in given-up/down-direction.
	// Return value has P (position), speed, and acceleration; i.e. like what
	// you would get from interpolation of track-segment-spline. Speed is given
	// so that positive speed is in track-up direction, whether that actually
	// means going up, down, or sideways.

	public SpaceCurveValue interpolate()
	{
		// The spline parameter is the segment's start distance on the spline plus the local
		// position.
		var sc = segment.getSpline().interpolate(segment.getStartDist() + position);

		// reverse velocity depending on true or false "up" setting

		if(!up)
			sc.Pdot = -sc.Pdot;
		
		return sc;
	}

	// overloaded operators '+' and '-'

	public static SegmentPosition operator +(SegmentPosition sp, float deltaPos)
	{
		if(null == sp.segment)
			throw new Exception("cannot add to segment position: null segment");

		// Moving by a negative amount is done as a forward move with up flipped before and
		// restored after, so nextPosition only sees non-negative deltas.
		if(deltaPos < 0)
		{
			deltaPos = -deltaPos;
			sp.up    = !sp.up;
			sp       = nextPosition(sp, deltaPos);
			sp.up    = !sp.up;
		}
		else
			sp = nextPosition(sp, deltaPos);

		return(sp);
	}

	public static SegmentPosition operator -(SegmentPosition sp, float deltaPos)
	{
		if(null == sp.segment)
			throw new Exception("cannot subtract from segment position: null segment");

		// Subtracting mirrors '+': a negative delta moves forward, a positive one moves against
		// up.
		if(deltaPos < 0)
		{
			deltaPos = -deltaPos;
			sp       = nextPosition(sp, deltaPos);
		}
		else
		{
			sp.up    = !sp.up;
			sp       = nextPosition(sp, deltaPos);
			sp.up    = !sp.up;
		}

		return(sp);
	}

    // nextPosition(). Obtain segment position and junction connection based
	// on existing segment/position and delta-position. Notes: (1) Routine is
	// based on non-negative deltaPos; (2) Also, 'up' direction is the one
	// moving from 'from-junction' to 'to-junction'; say in terms of distances,
	// dist(fromJunc)=0 and dist(toJunc)=length.

	private static SegmentPosition nextPosition(SegmentPosition sp, float deltaPos)
	{
		if(deltaPos < 0)
			throw new Exception("deltaPos argument should be non-negative");

		var    oldSeg  = sp.segment;
		float  length  = oldSeg.getLength();
		float  pos     = sp.position;
		JuncConnection juncConn = default(JuncConnection);
		TrackSegment   newSeg   = null;

		if(sp.up)
		{
			pos += deltaPos;

			// Past the end with no junction or no next segment, the position stops at the segment
			// end and the surplus distance is dropped.
			if(pos > length)
			{
				if(null == oldSeg.getToJunc())
					sp.position = length;
				else
				{
					juncConn = oldSeg.getToJunc().getNextConnection(oldSeg.getToConnName(), null);
					newSeg   = juncConn.segment;

					if(null == newSeg)
						sp.position = length;
					else
					{
						// Only the overshoot carries into the new segment; moving 3 from position
						// 9 on a length-10 segment gives 2.
						pos -= length;
						// Only one junction is crossed per call; surplus beyond the next segment's
						// length is clamped there.
						return newSegmentPosition(newSeg, pos, juncConn.up);
					}
				}
			}
			else
				sp.position = pos;
		}
		else
		{
			pos -= deltaPos;
			
			if(pos < 0)
			{
				if(null == oldSeg.getFromJunc())
					sp.position = 0;
				else
				{
					juncConn = oldSeg.getFromJunc().getNextConnection(oldSeg.getFromConnName(), null);
					newSeg   = juncConn.segment;

					if(null == newSeg)
						sp.position = 0;
					else
					{
						// The negative overshoot is turned into a positive distance from the entry
						// end of the new segment.
						pos = -pos;
						return newSegmentPosition(newSeg, pos, juncConn.up);
					}
				}
			}
			else
				sp.position = pos;
		}

		return(sp);
	}

	// distanceTo(). Returns distance from this position to 'other', following
	// the track in this position's direction.

	public float distanceTo(SegmentPosition other)
	{
		var errorString = "distanceTo: other position cannot be reached";

		if(null == other.segment)
			throw new Exception("distanceTo: other SegmentPosition.segment cannot be null");

		float rval;

		if(other.segment == segment)
		{
			if(up)
			{
				if(other.position < position)
					throw new Exception(errorString);

				rval = other.position - position;
			}
			else
			{
				if(other.position > position)
					throw new Exception(errorString);

				rval = position - other.position;
			}
		}
		else
		{
			TrackSegment currentSeg = segment;
			bool      currentUp  = up;
			// Starting distance is what remains of this segment in the travel direction.
			var       dist       = currentUp? currentSeg.getLength() - position : position;

			while(true)
			{
				var junc = currentUp? currentSeg.getToJunc() : currentSeg.getFromJunc();

				// Only plain two-way junctions are followed; a switch or dead end makes the target
				// count as unreachable.
				if(null == junc || junc.getNumSegments() != 2)
					throw new Exception(errorString);

				var juncConn = junc.getNextConnection(currentUp? currentSeg.getToConnName() : currentSeg.getFromConnName(), null);
				currentSeg = juncConn.segment;
				// Entering at the up end means travel runs down the new segment, hence the flip.
				currentUp  = !juncConn.up;

				if(currentSeg == other.segment)
				{
					dist += currentUp? other.position : (currentSeg.getLength() - other.position);
					rval  = dist;
					break;
				}
				// Back where the search began: 'other' is not on this loop.
				else if(currentSeg == segment && currentUp == up)
					throw new Exception(errorString);
				else
					dist += currentSeg.getLength();
			}
		}

		return(rval);
	}
		
	// newSegmentPosition(). Returns segment position from segment, distance
	// from 'fromJunc', and whether we're connected to 'fromJunc' or 'toJunc'.

	private static SegmentPosition newSegmentPosition(TrackSegment seg, float dist, bool connectedAtUpEnd)
	{
		var length = seg.getLength();

		dist = dist <= length? dist : length;
		// dist is measured from the end we entered by; entering at the up end it is converted to a
		// distance from the from-junction, and the direction points away from the entry end.
		dist = !connectedAtUpEnd? dist : length - dist;

		return new SegmentPosition(seg, dist, !connectedAtUpEnd);
	}
}

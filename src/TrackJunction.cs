using System;
using UnityEngine;

// JUNCTION

// Junction. The junction class allows us to connect to track segments allowing
// us to shift from one segment to another, say if we are on a train, or just
// follow the track-network.

[Serializable]
public class TrackJunction
{
	private object _name;
	private object _network;
	/// <summary>
	/// Empty slots hold default connections whose name and segment are null.
	/// </summary>
	private JuncConnection[] _segments; // connection may be null

	private int _numSegments;           // number of connected segments

	public TrackJunction(string name, TrackNetwork network)
	{
		if(name == null) throw new Exception("junction name cannot be null");

		_name     = name;
		_network  = network;
		_segments = new JuncConnection[MAX_JUNC_SEGMENTS];
		_numSegments  = 0;
	}

	// MAX_JUNC_SEGMENTS by default is 10, i.e. a junction to up to 10 segments

	[NonSerialized]
	public static int MAX_JUNC_SEGMENTS = 10;

	[Boo.Lang.DuckTyped]
	public virtual object            getName()                    { return _name; }
	[Boo.Lang.DuckTyped]
	public virtual object            getNetwork()                 { return _network; }
	public virtual int               getNumSegments()             { return _numSegments; }
	public virtual JuncConnection    getConnection(int ix)        { return _segments[ix]; }

	public virtual JuncConnection    findConnection(String name)
	{
		// Every slot is scanned, including empty ones, so a null name matches the first empty
		// slot.
		for(var ii=0; ii < MAX_JUNC_SEGMENTS; ii++)
		{
			if(_segments[ii].name == name)
				return(_segments[ii]);
		}

		return(new JuncConnection(null, null, false));
	}

	public virtual int               findConnectionIx(String name)
	{
		for(var ii=0; ii < MAX_JUNC_SEGMENTS; ii++)
		{
			if(_segments[ii].name == name)
				return(ii);
		}
		
		return(-1);
	}

	public virtual JuncConnection    connect(TrackSegment segment, bool up, String connName)
	{
		if(_numSegments == MAX_JUNC_SEGMENTS) throw new Exception("reached MAX_JUNC_SEGMENTS limit for junction");
		if(null == segment) throw new Exception("connect call cannot use a null segment");
		// Names must be unique within a junction.
		if(null != findConnection(connName).segment) throw new Exception("a track segment is already connected to connection \"" + connName + "\"");

		var conn = new JuncConnection(connName, segment, up);

		_segments[_numSegments] = conn;
		_numSegments++;

		return(conn);
	}

	public virtual JuncConnection    getNextConnection(String intoConnName, OneToManyQueryInterface queryObj)
	{
		// The base junction never gives a next segment, so movement stops at it as at a dead end.
		return(new JuncConnection(null, null, false));
	}
}

// TrackJunction specialization specializing the behavior on connections from
// the 'approach' segment to other segments. In this specialization, the choice
// of outbound-segment from the approach-segment can be specified through an
// interface object attached to the junction

[Serializable]
public class TrackJunctionOneToMany : TrackJunction
{
	private JuncConnection _approach;
	private String         _approachName;
	private OneToManyQueryInterface _queryObj; // may be null

	public TrackJunctionOneToMany(string name, TrackNetwork network, String approachName) : base(name, network)
	{
		_approachName = approachName;
		_approach     = new JuncConnection(null, null, false);
	}

	public override JuncConnection connect(TrackSegment segment, bool up, String connName)
	{
		var conn = base.connect(segment, up, connName);

		if(connName == _approachName)
		{
			if(null == _approach.segment)
				_approach = conn;
			else
				throw new Exception("an approach segment has already been set for this junction");
		}

		return conn;
	}

	public override JuncConnection getNextConnection(String intoConnName, OneToManyQueryInterface queryObj)
	{
		var conn = findConnection(intoConnName);

		if(null == conn.segment)
			throw new Exception("getExitName(): junction connection \"" + intoConnName + "\" not found");

		// Any exit leads back onto the approach track; only entering from the approach needs a
		// choice.
		if(conn.name != _approach.name)
			return(_approach);
		else
		{
			if(null == queryObj)
				queryObj = _queryObj;

			if(null == queryObj)
				throw new Exception("getNextConnection() requires a non-null query object");

			var exitName = queryObj.getExitName(this);

			if(null == exitName)
				throw new Exception("getExitName(): null returned");

			var exitConn = findConnection(exitName);

			if(null == exitConn.segment)
				throw new Exception("getExitName(): junction exit connection \"" + exitName + "\" not found");
			// The chosen exit may not be the approach itself, which would reverse the train.
			if(exitConn.name == _approach.name)
				throw new Exception("getExitName(): junction exit connection \"" + exitName + "\" is the approach track");
			
			return(exitConn);
		}
	}
	
	public virtual void addQueryObj(OneToManyQueryInterface queryObj)
	{
		_queryObj = queryObj;
	}
}

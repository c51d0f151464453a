/*
 * Maps the connection a path enters a two-segment junction by to the connection it leaves by,
 * throwing if the segment count isn't two or the name is unknown.
 */
using System;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;

[Serializable]
public class TrackJoin : TrackJunction
{
	public TrackJoin(string name, TrackNetwork network)
	: base(name, network)
	{
	}
	
	public override JuncConnection getNextConnection(string intoConnName, OneToManyQueryInterface queryObj)
	{
		if (base.getNumSegments() != 2)
		{
			throw new Exception("TrackJoin.getNextConnection(): number of segments != 2");
		}
		int num = base.findConnectionIx(intoConnName);
		if (num == -1)
		{
			throw new Exception(RuntimeServices.op_Addition(RuntimeServices.op_Addition("TrackJoin.getNextConnection(): junction connection \"", intoConnName), "\" not found"));
		}
		// Index 1 yields 0 and any other found index yields 1, so entering at 0 exits at 1.
		return base.getConnection((num != 1) ? 1 : 0);
	}
}

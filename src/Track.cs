using System;
using UnityEngine;

// Track. Holds a track network and the options for displaying it. Intended to
// be used as component attached to an empty GameObject.

[Serializable]
public class Track : MonoBehaviour
{
	// public fields can be changed during editing or from outside code

	public TrackNetwork network;

	/// <summary>
	/// Public fields are serialized by Unity, so values set in the inspector override these
	/// defaults.
	/// </summary>
	public Color segmentColor  = Color.cyan;     // color of fwd track segments
	public Color juncColor     = Color.yellow;   // color of junctions
	public Color segposColor   = Color.white;    // color of segment position pts
	public bool  showUpSegPos  = true;           // toggles whether to show up-side segpos pts
	public bool  showDownSegPos= true;           // toggles whether to show down-side segpos pts as well
	public bool  showTrackLines= true;           // toggles whether to show track lines

	public virtual void Main()	{
	}
}

using System;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Holds the materials list set in the inspector for the track.
/// </summary>
[Serializable]
public class TrackMaterials : MonoBehaviour, SegmentQueryInterface {
	public Material[] materials;
	
	/// <summary>
	/// Builds the track bed of this object's Track network once, under this object.
	/// </summary>
	public virtual void Start() {
		GetComponent<Track>().network.makeTrackBed(this, null, 0);
	}
	
	public virtual GameObject getTrackSegmentParent(TrackSegment segment, object queryContext) {
		return gameObject;
	}
	
	public virtual Material[] getTrackSegmentMaterials(TrackSegment segment, object queryContext) {
		return materials;
	}
}

/*
 * Holds a track piece's levels of detail in the order added; makeTrackBed builds one mesh per
 * entry and hands them to Unity's LODGroup in that order.
 */
using System.Collections.Generic;

[System.Serializable]
public class TrackPiece {
	private List<TrackLOD> _trackLODs;

	public TrackPiece() {
		_trackLODs = new List<TrackLOD>();
	}

	public virtual int getLOD_Count() {
		return _trackLODs.Count;
	}

	public virtual TrackLOD getLOD(int ix) {
		return _trackLODs[ix];
	}

	public virtual TrackLOD addLOD(float vratio, float[] samples) {
		TrackLOD lod = new TrackLOD(vratio, samples);
		_trackLODs.Add(lod);
		return lod;
	}
}

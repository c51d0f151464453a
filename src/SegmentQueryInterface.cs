/*
 * Supplies a track segment's parent object and its materials, given an untyped caller context.
 */
using UnityEngine;

public interface SegmentQueryInterface
{
    GameObject getTrackSegmentParent(TrackSegment segment, object queryContext);
    
    Material[] getTrackSegmentMaterials(TrackSegment segment, object queryContext);
}

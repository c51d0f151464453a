// classes and interfaces for train library

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a train track network as a Unity ScriptableObject: named junctions, segments indexed both
/// by spline name plus per-spline index and by a sequential id, and named segment positions. It
/// also hands exit choices to the junctions it creates, through getExitName. Subclasses build the
/// network in initNetwork, which OnEnable calls, and supply profiles by overriding
/// getTrackBedXSection, getRailXSection and getRailOffsets. makeTrackBed then walks the segments by
/// id, and for each piece and level of detail makeMesh sweeps the combined bed-and-rails
/// cross-section along the spline, with assignTriangles stitching consecutive rings into one
/// submesh for the bed and one per rail.
/// </summary>
[Serializable]
public class TrackNetwork : ScriptableObject, OneToManyQueryInterface {
	// TexMap modes, not strictly a bitmap
	[NonSerialized]
	public static int TexMap_U_Proportional;
	/// <summary>
	/// opts is tested with &amp; against the uniform values only, so a proportional mode is just an
	/// unset bit: 0 is proportional on both axes, 1 uniform U, 2 uniform V, 3 both.
	/// </summary>
	[NonSerialized]
	public static int TexMap_U_Uniform = 1;
	[NonSerialized]
	public static int TexMap_V_Proportional;
	[NonSerialized]
	public static int TexMap_V_Uniform = 2;

	private Dictionary<string, TrackJunction> _junctions;
	private Dictionary<SegmentKey, TrackSegment> _segments;
	private Dictionary<int, TrackSegment> _segmentsById;
	/// <summary>
	/// Counts segments per spline object so addSegment can number them 0, 1, 2 within each spline,
	/// while ids in _segmentsById run on across all splines.
	/// </summary>
	private Dictionary<ArcLengthSpline, int> _nextIxArray;
	private Dictionary<string, SegmentPosition> _segposDict;
	
	/// <summary>
	/// Cross-section data rebuilt by each makeTrackBed call and read by makeMesh, so makeMesh only
	/// works after makeTrackBed has filled these.
	/// </summary>
	private Vector3[] bedVertices, railVertices, railOffsets;
	private int numRails, xSectVerCount;
	private Vector3[] xSectVertices;
	private float[] u_vals, xSectLens;
	private string _nextExitName = string.Empty;
	private string _route = string.Empty;
	/// <summary>
	/// Ids start at 1 and rise by one per segment, so getNumSegments and the 1..N loop in
	/// makeTrackBed reach every segment.
	/// </summary>
	private int _nextSegid = 1;
	/// <summary>
	/// Texture V per world unit along the track, used by makeMesh when the V_Uniform bit is unset.
	/// </summary>
	private float _vPerWorldUnit = 1f;

	public TrackNetwork() {
		_junctions = new Dictionary<string, TrackJunction>();
		_segments = new Dictionary<SegmentKey, TrackSegment>();
		_segmentsById = new Dictionary<int, TrackSegment>();
		_nextIxArray = new Dictionary<ArcLengthSpline, int>();
		_segposDict = new Dictionary<string, SegmentPosition>();
	}

	public virtual void initNetwork() {
	}

	public virtual void OnEnable() {
		initNetwork();
	}

	public virtual void set_vPerWorldUnit(float c) {
		_vPerWorldUnit = c;
	}

	public virtual float get_vPerWorldUnit() {
		return _vPerWorldUnit;
	}

	public virtual TrackJunction addJunction(string name) {
		TrackJunctionOneToMany j = new TrackJunctionOneToMany(name, this, "A");
		// The junction gets this network as its query object, so its exit choices come from
		// getExitName; adding an existing name replaces the earlier junction.
		j.addQueryObj(this);
		_junctions[name] = j;
		return j;
	}

	public virtual TrackJoin addJoin(string name) {
		TrackJoin j = new TrackJoin(name, this);
		_junctions[name] = j;
		return j;
	}

	public virtual TrackJunction getJunction(string name) {
		return _junctions[name];
	}

	public virtual Dictionary<string,TrackJunction>.KeyCollection getJunctionNames() {
		return _junctions.Keys;
	}

	public virtual TrackSegment addSegment(TrackJunction fromJunc, string fromConnName, TrackJunction toJunc, 
			string toConnName, float dist) {
		// The spline comes from TrackSegment.getNewSpline, and its counter gives this segment its
		// index within that spline, e.g. the third segment on one spline gets index 2.
		ArcLengthSpline spline = TrackSegment.getNewSpline();
		int splineIx;
		if (_nextIxArray.ContainsKey(spline)) {
			splineIx = _nextIxArray[spline];
			_nextIxArray[spline] = splineIx + 1;
		} else {
			splineIx = 0;
			_nextIxArray[spline] = 1;
		}
		
		TrackSegment seg = new TrackSegment(splineIx, _nextSegid, fromJunc, fromConnName, toJunc, toConnName, dist);
		// Index lookups use the spline's mayaName, while the counter above is keyed by the spline
		// object itself.
		_segments[new SegmentKey(spline.mayaName, splineIx)] = seg;
		_segmentsById[_nextSegid++] = seg;
		return seg;
	}

	public virtual void addSegPos(string key, SegmentPosition pos) {
		_segposDict[key] = pos;
	}

	public virtual TrackSegment getSegmentByIx(string splineName, int segIx) {
		return _segments[new SegmentKey(splineName, segIx)];
	}

	public virtual TrackSegment getSegment(SegmentKey key) {
		return _segments[key];
	}

	public virtual TrackSegment getSegmentById(int id) {
		return _segmentsById[id];
	}

	public virtual Dictionary<SegmentKey,TrackSegment>.ValueCollection getSegments() {
		return _segments.Values;
	}

	public virtual int getNumSegments() {
		return _nextSegid - 1;
	}

	public virtual Dictionary<SegmentKey,TrackSegment>.KeyCollection getSegmentKeys() {
		return _segments.Keys;
	}

	public virtual void setExitName(string name) {
		// Only "L" and "R" are accepted; this is the exit returned whenever no route characters
		// remain.
		if (name != "L" && name != "R")	
			throw new Exception("setExitName(): exit name must be \"L\" or \"R\"");

		_nextExitName = name;
	}

	public virtual string getExitName(TrackJunctionOneToMany junction) {
		// Each call consumes the first character of _route; once it is empty the exit from
		// setExitName is returned, which is empty until setExitName has been called.
		if (_route == string.Empty)
			return _nextExitName;
		
		string name = _route.Substring(0,1);
		_route = _route.Remove(0,1);
		return name;
	}

	public virtual void clearRoute() {
		_route = string.Empty;
	}

	public virtual string getRoute() {
		return _route;
	}

	public virtual SegmentPosition getSegPos(string key) {
		return _segposDict[key];
	}

	public virtual Dictionary<string,SegmentPosition>.KeyCollection getSegPosKeys() {
		return _segposDict.Keys;
	}

	public virtual void makeTrackBed(SegmentQueryInterface parentQueryObj, object queryContext, int opts) {
		if (parentQueryObj == null)
			throw new Exception("parentQueryObj cannot be null");

		// One helper object named _TrackXSect is found or created and reused; makeMesh moves and
		// turns its transform to map cross-section vertices into place.
		GameObject xsGo = GameObject.Find("_TrackXSect");
		
		if (xsGo == null) {
			xsGo = new GameObject("_TrackXSect");
			xsGo.AddComponent<MeshFilter>();
			
			MeshFilter mf = (MeshFilter)xsGo.GetComponent(typeof(MeshFilter));
			mf.mesh = new Mesh();
		}

		int ix, i, pieceIx, lodIx;

		// The base profile methods return null, which fails here on the Length read, so a subclass
		// must override all three.
		bedVertices = getXSectionVertices(getTrackBedXSection());
		railVertices = getXSectionVertices(getRailXSection());
		railOffsets = getXSectionVertices(getRailOffsets());
		numRails = railOffsets.Length;
		// Each ring lists the bed vertices first, then each rail's vertices in offset order, e.g.
		// a 4-point bed and two 5-point rails give 14 vertices.
		xSectVerCount = bedVertices.Length + numRails*railVertices.Length;
		
		xSectVertices = new Vector3[xSectVerCount];
		u_vals = new float[xSectVerCount];
		
		xSectLens = TrainGeometry.accVecLengths2D(getTrackBedXSection());
		
		i = 0;
		for (ix = 0; ix < bedVertices.Length; ix++) {
			xSectVertices[i] = bedVertices[ix];
			// U comes from the index in uniform mode or from accumulated profile length otherwise,
			// e.g. bed points (0,0),(1,0),(3,0) give 0, 0.5, 1 uniform and 0, 0.33, 1
			// proportional.
			if ((opts & TexMap_U_Uniform) != 0)
				u_vals[i] = ix/(bedVertices.Length - 1.0f);
			else
				u_vals[i] = xSectLens[ix]/xSectLens[bedVertices.Length - 1];
			
			i++;
		}

		// Rails are measured on their own profile, so each rail's U also runs from 0 to 1.
		xSectLens = TrainGeometry.accVecLengths2D(getRailXSection());
		
		int railIx;
		for (railIx = 0; railIx < numRails; railIx++) {
			for (ix = 0; ix < railVertices.Length; ix++) {
				xSectVertices[i] = railVertices[ix] + railOffsets[railIx];
				if ((opts & TexMap_U_Uniform) != 0)
					u_vals[i] = ix/(railVertices.Length - 1.0f);
				else
					u_vals[i] = xSectLens[ix]/xSectLens[railVertices.Length - 1];
				
				i++;
			}
		}

		for (int segix = 1; segix <= getNumSegments(); segix++) {
			TrackSegment seg = getSegmentById(segix);
			
			GameObject parentGO = parentQueryObj.getTrackSegmentParent(seg, queryContext);
			if (parentGO == null)
				throw new Exception("getTrackSegmentParent returned a null game object");
			
			Material[] matArray = parentQueryObj.getTrackSegmentMaterials(seg, queryContext);
			if (matArray == null)
				throw new Exception("getTrackSegmentMaterials returned a null materials array");

			// Material 0 goes to the bed submesh and material 1 + r to rail r, so one material per
			// rail plus one for the bed is required.
			if (matArray.Length < 1 + numRails)
				throw new Exception("getTrackSegmentMaterials must contain at least " + (1 + numRails) + 
						" materials");

			// Builds the hierarchy parent, Segment_n, Piece_i holding an LODGroup, then LOD_j
			// children each with its own mesh.
			GameObject segGO = new GameObject("Segment_" + segix);
			segGO.transform.parent = parentGO.transform;
			
			for (pieceIx = 0; pieceIx < seg.getPieceCount(); pieceIx++) {
				TrackPiece piece = seg.getPiece(pieceIx);
				
				GameObject pieceGO = new GameObject("Piece_" + pieceIx);
				pieceGO.transform.parent = segGO.transform;
				
				LODGroup lodGroup = (LODGroup)pieceGO.AddComponent(typeof(LODGroup));
				int trackLOD_Count = piece.getLOD_Count();
				
				LOD[] lodArray = new LOD[trackLOD_Count];
				
				for (lodIx = 0; lodIx < trackLOD_Count; lodIx++) {
					GameObject lodGO = new GameObject("LOD_" + lodIx);
					lodGO.transform.parent = pieceGO.transform;
					
					TrackLOD lod = piece.getLOD(lodIx);
					
					Mesh lodMesh = makeMesh(lod, seg, xsGo, opts);
					
					MeshFilter mf = (MeshFilter)lodGO.AddComponent(typeof(MeshFilter));
					MeshRenderer mr = (MeshRenderer)lodGO.AddComponent(typeof(MeshRenderer));
					
					mf.mesh = lodMesh;
					mr.sharedMaterials = matArray;
					
					Renderer[] renders = new Renderer[1];
					renders[0] = mr;
					
					// The LOD's vratio becomes the screen-relative transition height Unity's
					// LODGroup uses to switch to the next level.
					lodArray[lodIx] = new LOD(lod.get_vratio(), renders);
				}
				
				lodGroup.SetLODs(lodArray);
				lodGroup.RecalculateBounds();
			}  // for piece
		} // for segix
	}  // makeTrackBed

	private Mesh makeMesh(TrackLOD lod, TrackSegment seg, GameObject xSectGO, int opts) {
		// Samples the spline at the LOD's sample values and stamps the full cross-section at each,
		// giving a mesh whose submesh 0 is the bed and submesh 1 + r is rail r.
		List<SpaceCurveValue> divisionList = divideLOD(lod, seg);

		if (divisionList.Count < 2)
			throw new Exception("program error: track LOD piece must have at least a start and end point");

		float[] samples = lod.getSamples();

		int vix, divIx, trisIx;
		vix = trisIx = 0;
		
		// Ring k occupies vertices k*xSectVerCount up to (k+1)*xSectVerCount - 1, which the
		// triangle pass relies on.
		int xSectCount = xSectVerCount*divisionList.Count;
		
		Vector3[] verArray = new Vector3[xSectCount];
		Vector2[] uvArray = new Vector2[xSectCount];
		
		int vertexIx = 0;
		SpaceCurveValue pt = default(SpaceCurveValue);
		
		vix = 0;
		for (divIx = 0; divIx < divisionList.Count; divIx++) {
			//calc v value for cross-section
			float vVal;
			// V is the ring's share of the ring count in uniform mode, otherwise distance from the
			// first sample scaled by _vPerWorldUnit, e.g. samples 10, 12, 15 with 0.5 give 0, 1,
			// 2.5.
			if ((opts & TexMap_V_Uniform) != 0)
				vVal = divIx/(divisionList.Count - 1.0f);
			else
				vVal = (samples[divIx] - samples[0])*_vPerWorldUnit;

			pt = divisionList[divIx];
			Vector3 P = pt.P;
			
			//x should be inverted to align with Unity coords
			P = new Vector3(-P.x, P.y, P.z);
			Vector3 Pdot = pt.Pdot;
			
			// The helper is placed at the point and turned to the tangent, so TransformPoint below
			// carries each local profile vertex onto this ring.
			xSectGO.transform.position = P;
			xSectGO.transform.eulerAngles = TrainGeometry.getEulerAngles(Pdot);
			
			for (vertexIx = 0; vertexIx < xSectVertices.Length; vertexIx++) {
				verArray[vix] = xSectGO.transform.TransformPoint(xSectVertices[vertexIx]);
				uvArray[vix] = new Vector2(u_vals[vertexIx], vVal);
				
				vix++;
			}
		}
		
		//build mesh
		Mesh mesh = new Mesh();
		// Vertices are assigned before any triangles, since Unity rejects triangle indices beyond
		// the current vertex count.
		mesh.vertices = verArray;
		mesh.subMeshCount = 1 + numRails;
		mesh.uv = uvArray;
		
		int trisLen, railIx;
		int[] triArray = null;
		
		// track bed
		vix = 0;
		// One quad per adjacent profile pair per adjacent ring pair, each quad taking 6 indices.
		trisLen = (bedVertices.Length - 1)*(divisionList.Count - 1);
		triArray = new int[trisLen*6];
		
		trisIx = 0;
		for (divIx = 0; divIx < divisionList.Count - 1; divIx++) {
			trisIx = assignTriangles(triArray, trisIx, vix, bedVertices.Length, xSectVerCount);
			vix += xSectVerCount;
		}
		
		mesh.SetTriangles(triArray, 0);
		
		// rails
		for (railIx = 0; railIx < numRails; railIx++) {
			// Each rail's strip starts at its own offset within the first ring and then steps a
			// whole ring at a time, like the bed.
			vix = bedVertices.Length + railIx*railVertices.Length;
			trisLen = (railVertices.Length - 1)*(divisionList.Count - 1);
			triArray = new int[trisLen*6];
			
			trisIx = 0;
			for (divIx = 0; divIx < divisionList.Count - 1; divIx++) {
				trisIx = assignTriangles(triArray, trisIx, vix, railVertices.Length, xSectVerCount);
				vix += xSectVerCount;
			}
			
			mesh.SetTriangles(triArray, 1 + railIx);
		}

		// Normals are computed from all submeshes' triangles, so this must follow the last
		// SetTriangles.
		mesh.RecalculateNormals();
		return mesh;
	}

	/// <summary>
	/// Writes a strip of quads between one ring and the next, as triangles A B C and C B D, and
	/// returns the next free index, e.g. 3 vertices from 0 with backOffset 10 write
	/// 0,10,1,1,10,11,1,11,2,2,11,12 and return triIx + 12.
	/// </summary>
	public virtual int assignTriangles(int[] triangles, int triIx, int vertexIx, int numVertices, int backOffset) {
		int ix;
		for (ix = 0; ix < numVertices - 1; ix++) {
			int A = vertexIx++;
			int B = A + backOffset;
			int C = vertexIx;
			int D = C + backOffset;

			triangles[triIx++] = A;
			triangles[triIx++] = B;
			triangles[triIx++] = C;
			triangles[triIx++] = C;
			triangles[triIx++] = B;
			triangles[triIx++] = D;
		}

		return triIx;
	}

	private List<SpaceCurveValue> divideLOD(TrackLOD lod, TrackSegment seg) {
		List<SpaceCurveValue> divList = new List<SpaceCurveValue>();
		
		float[] samples = lod.getSamples();
		
		for (int ix = 0; ix < samples.Length; ix++)
			divList.Add(seg.getSpline().interpolate(samples[ix]));

		return divList;
	}

	private Vector3[] getXSectionVertices(Vector2[] vec2arr) {
		Vector3[] vertexArr;
		
		int n = vec2arr.Length;
		vertexArr = new Vector3[n];
		
		for (int ix = 0; ix < n; ix++) {
			// Profile x goes to z and y to y, leaving x at 0, so each profile lies in the local zy
			// plane.
			vertexArr[ix].z = vec2arr[ix].x;  //x maps to z in the xz horizontal plane
			vertexArr[ix].y = vec2arr[ix].y;
		}
		
		return vertexArr;
	}

	public virtual Vector2[] getTrackBedXSection() {
		return null;
	}

	public virtual Vector2[] getRailXSection() {
		return null;
	}

	public virtual Vector2[] getRailOffsets() {
		return null;
	}
}

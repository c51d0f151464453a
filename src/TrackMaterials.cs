using System;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Holds the materials list set in the inspector for the track.
/// </summary>
[Serializable]
public class TrackMaterials : MonoBehaviour {
	public Material[] materials;
}

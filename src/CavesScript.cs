/*
 * Defines a component whose Start and Update methods are both empty.
 */
using UnityEngine;

public class CavesScript : MonoBehaviour {

	
	public void Start () {
	}
	
	public void Update () {
	}
}

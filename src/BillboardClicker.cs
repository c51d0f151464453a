/*
 * Forwards taps on the billboard to the zoom controller's click coroutine.
 */
using UnityEngine;
using UnityScript;

[System.Serializable]
public class BillboardClicker : MonoBehaviour
{
	public GameObject adControlGO;
	public float yMinRegion;
	public virtual void Start ()
	{
		// Screen y counts up from the bottom, so taps in the lowest 26% are ignored, e.g. below
		// 260 of 1000 pixels.
		yMinRegion = Screen.height * 0.26f;
		return;
	}

	public virtual void OnMouseDown ()
	{
		if (Input.mousePosition.y > yMinRegion )
		{
			StartCoroutine_Auto (adControlGO.GetComponent < Billboard_Zoom > ().BB_AdClicked () );
		}
		return;
	}

	public BillboardClicker ()
	{
	}
	
}

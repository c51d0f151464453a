/*
 * Holds the reference width, 2000, that the GUI scripts divide Screen.width by to get their scale
 * factor.
 */
using UnityEngine;
[System.Serializable]
public class Gui_Manager : MonoBehaviour {
	
	[System.NonSerialized]
	public static float guiSize = 2000.0f;
}

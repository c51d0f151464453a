using UnityEngine;

[System.Serializable]
/// <summary>
/// <c>WebGuiScript</c> handles the positioning and customization of the 'WebGui' GUITexture.
/// </summary>
public class WebGuiScript : MonoBehaviour {
	/// <summary>
	/// The ratio of the screen width to 'Gui_Manager.guiSize'.
	/// </summary>
	public float scaleFactor;
	/// <summary>
	/// The Y val we want to hide the WebGui
	/// </summary>
	public float hiddenY;
	/// <summary>
	/// The screen space value of the gui.
	/// </summary>
	public float guiSize;
	/// <summary>
	/// A scale factor applied when calculating the new Y value of the GUITexture. 
	/// </summary>
	public Vector2 offset;
	/// <summary>
	/// Determines if the gui is currently sliding out or in.
	/// </summary>
	public bool slideOut;
	/// <summary>
	/// How far down the gui has currently moved.
	/// </summary>
	public float slideOffset;
	/// <summary>
	/// How far down the gui will move when it slides out.
	/// </summary>
	public float slideDist = 148.0f;
	/// <summary>
	/// A normalized float between 0-1, the time value of the slide animation.
	/// </summary>
	public float t = 1f;
	/// <summary>
	/// How long will it take the gui to slide.
	/// </summary>
	public float iNduration = 0.2f;

	public void Start () {
		slideOut = false;
		guiSize = Gui_Manager.guiSize;
		scaleFactor = Screen.width / guiSize;
		Rect inset = guiTexture.pixelInset;
		inset.width = (698 * scaleFactor);
		inset.height = (122f * scaleFactor);
		// Unlike the top bar, the x position is also set here, offset.x scaled units from the
		// right edge.
		inset.x = (Screen.width - (offset.x * scaleFactor));
		inset.y = (Screen.height - (offset.y * scaleFactor));
		guiTexture.pixelInset = inset;
		NotificationCenter.DefaultCenter().AddObserver(this, "SlideWebGui");
	}
	/// <summary>
	/// Triggered by the 'SlideWebGui' notification; toggles the slide direction.
	/// </summary>
	public void SlideWebGui () {
		// Each notification flips the direction, so two posts in a row slide the bar out and then
		// back in.
		if(!slideOut)	
			SlideTopGuiOut();
		else
			SlideTopGuiIn();
	}
	/// <summary>
	/// Starts sliding the gui out.
	/// </summary>
	public void SlideTopGuiOut () {
		// Resetting t makes Update replay the full slide from this point.
		t = 0f;
		slideOut = true;
	}
	/// <summary>
	/// Starts sliding the gui back in.
	/// </summary>
	public void SlideTopGuiIn () {
		t = 0f;
		slideOut = false;
	}
	/// <summary>
	/// Slow down and tween the sliding motion.
	/// </summary>
	public void Update () {
		if (t < 1) {
			t += Time.deltaTime / iNduration;
			// The clamp ends the slide exactly at t = 1, which stops further updates.
			t = Mathf.Clamp(t, 0, 1);
			if(slideOut) {
				// Lerps from 0 to slideDist over the slide. With the default of 148 and t at 0.5,
				// the bar is 74 design units down.
				slideOffset = Mathf.Lerp(0, slideDist, t);
				Rect inset = guiTexture.pixelInset;
				inset.y = (Screen.height - ((offset.y + slideOffset) * scaleFactor));
				guiTexture.pixelInset = inset;
			} else {
				// Sliding in uses 1 - t, so the offset shrinks from slideDist back to 0.
				slideOffset = Mathf.Lerp(0, slideDist, (1f - t));
				Rect inset = guiTexture.pixelInset;
				inset.y = (Screen.height - ((offset.y + slideOffset) * scaleFactor));
				guiTexture.pixelInset = inset;
			}
		}
	}
} // END CLASS -------

using UnityEngine;

[System.Serializable]
/// <summary>
/// <c>TopGuiScript</c> handles the positioning and customization of the 'TopGui' GUITexture.
/// </summary>
public class TopGuiScript : MonoBehaviour {
	
	/// <summary>
	///  This the array of Textures that the button will change to based on the input. They include:
	/// 	0. Default/Unselected
	/// 	1. Selected
	/// </summary>
	public Texture2D[] topGuiTextures;
	/// <summary>
	/// The ratio of the screen width to 'Gui_Manager.guiSize'.
	/// </summary>
	public float scaleFactor;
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
	/// A conveniance var you can use to place a referance to the actual webGui object in the Editor.
	/// </summary>
	public GameObject webGuiObj;
	/// <summary>
	/// Determines if the webGui is currently out. Used when hiding it as the topGui slides out.
	/// </summary>
	public bool webGuiOut;
	/// <summary>
	/// How far down the topGui will move when it slides out.
	/// </summary>
	public float slideOffset;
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
		// Every size and position below is in design units multiplied by this ratio. If the screen
		// is twice guiSize wide, the 1332x325 image becomes 2664x650 pixels.
		scaleFactor = Screen.width / guiSize;
		Rect inset = guiTexture.pixelInset;
		inset.width = (1332 * scaleFactor);
		inset.height = (325f * scaleFactor);
		// Rests offset.y design units below the screen height, with no slide offset applied yet.
		inset.y = (Screen.height - (offset.y * scaleFactor));
		guiTexture.pixelInset = inset;
		// These observers make NotificationCenter deliver each named notification to the method of
		// the same name.
		NotificationCenter.DefaultCenter().AddObserver(this, "OptionButtonPressed");
		NotificationCenter.DefaultCenter().AddObserver(this, "OptionButtonReleased");
		NotificationCenter.DefaultCenter().AddObserver(this, "SlideTopGuiIn");
		NotificationCenter.DefaultCenter().AddObserver(this, "SlideTopGuiOut");
		NotificationCenter.DefaultCenter().AddObserver(this, "SlideTopGuiOut");
		NotificationCenter.DefaultCenter().AddObserver(this, "TopButtonPressed");
		NotificationCenter.DefaultCenter().AddObserver(this, "TopButtonReleased");
	}
	/// <summary>
	/// Triggered by the 'TopButtonPressed' notification from the 'Gui_Manager.cs' class.
	/// </summary>
	public void TopButtonPressed (Notification notification) {
		// Check to see if the object being sent is NULL
		if(notification.data == null) {
			Debug.Log("And the data object was null!");
			return;
		}
		// If not, change the Texture.
		guiTexture.texture = topGuiTextures[(int) notification.data];
	}
	/// <summary>
	/// Triggered by the 'TopButtonReleased' notification from the 'Gui_Manager.cs' class.
	/// </summary>
	public void TopButtonReleased (Notification notification) {
		// Check to see if the object being sent is NULL
		if(notification.data == null) {
			Debug.Log("And the data object was null!");
			return;
		}
		// If not, change the Texture.
		guiTexture.texture = topGuiTextures[0];
	}
	/// <summary>
	/// Trigger the 'SlideTopGuiOut' function from the 'Gui_Manager.cs' class.
	/// </summary>
	public void SlideTopGuiOut () {
		// t starts at 1 in the field default, so nothing moves until a slide sets it to 0.
		t = 0f;
		slideOut = true;
	}
	/// <summary>
	/// Trigger the 'SlideTopGuiIn' function from the 'Gui_Manager.cs'.
	/// </summary>
	public void SlideTopGuiIn () {
		// Read before posting, because 'SlideWebGui' toggles: posting it while the web bar is
		// already in would slide it out instead.
		webGuiOut = webGuiObj.GetComponent<WebGuiScript>().slideOut;
		if(webGuiOut) { NotificationCenter.DefaultCenter().PostNotification(this, "SlideWebGui"); }
		NotificationCenter.DefaultCenter().PostNotification(this, "HideWebGui");
		// Restarting t at 0 replays the slide from its start, even if a slide in the other
		// direction was only part done.
		t = 0f;
		slideOut = false;
	}
	/// <summary>
	/// Recieved from the 'IOCollider.cs' class when its time to flip States.
	/// </summary>
	public void OptionButtonPressed () {
			guiTexture.texture = topGuiTextures[1];
	}
	/// <summary>
	/// Recieved from the 'IOCollider.cs' class when its time to flip States.
	/// </summary>
	public void OptionButtonReleased () {
			guiTexture.texture = topGuiTextures[0];
	}
	/// <summary>
	/// Slow down and tween the sliding motion.
	/// </summary>
	public void Update () {
		// Then handle the slideing of the TopGui
		if (t < 1) {
			// Advances by the fraction of iNduration elapsed, so a 0.2 s slide at 60 fps takes
			// about 12 frames.
			t += Time.deltaTime / iNduration;
			// Clamping lands the last step exactly on 1, so the bar stops at its end position and
			// later frames skip this block.
			t = Mathf.Clamp(t, 0, 1);
			if(slideOut) {
				slideOffset = Mathf.Lerp(0, 148f, t);
				Rect inset = guiTexture.pixelInset;
				// The offset grows downward from the resting position. With scaleFactor 2 and
				// slideOffset 148, the bar drops 296 pixels.
				inset.y = (Screen.height - ((offset.y + slideOffset) * scaleFactor));
				guiTexture.pixelInset = inset;
			} else {
				// Sliding in runs the lerp backwards (1 - t), moving the offset from 148 back to
				// 0.
				slideOffset = Mathf.Lerp(0, 148f, (1f - t));
				Rect inset = guiTexture.pixelInset;
				inset.y = (Screen.height - ((offset.y + slideOffset) * scaleFactor));
				guiTexture.pixelInset = inset;
			}
		}
	}
} // END CLASS -------

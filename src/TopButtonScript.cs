/*
 * Drives one button of the sliding top bar, 150 reference units square. Its buttonIndex is sent
 * with the TopButtonPressed and TopButtonReleased notifications, so listeners can tell which
 * button posted. It follows the options button by handling SlideTopGuiIn and SlideTopGuiOut,
 * sitting offset.y down from the top or topOffset further down. Presses are not gated on any game
 * state, and each press plays myClip.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[System.Serializable]
public class TopButtonScript : MonoBehaviour {
	
	public int touchCount;
	public Texture2D unLitTexture;
	public Texture2D litTexture;
	
	public float scaleFactor;
	public Vector2 offset;
	
	public float guiSize;
	
	public bool topGuiOut;
	
	public int buttonIndex;
	
	public float topOffset;
	
	public AudioClip myClip;
	
	public TopButtonScript()
	{
		// 148 matches the fixed drop in TopButtonOrangeScript.slideOutTopButtons, so the bar and
		// the options button move together. A serialized inspector value replaces this default.
		this.topOffset = 148;	
	}
	public virtual void Start () {
		
		NotificationCenter.DefaultCenter().AddObserver(this, "SlideTopGuiIn");
		NotificationCenter.DefaultCenter().AddObserver(this, "SlideTopGuiOut");
		
		topGuiOut = false;
		
		guiSize = Gui_Manager.guiSize;
		scaleFactor = (Screen.width  / guiSize);
		
		Rect inset;
		float gwidth = 150 * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.width = gwidth;
		this.guiTexture.pixelInset = inset;
		float gheight = 150 * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.height = gheight;
		this.guiTexture.pixelInset = inset;
		
		float gx = 0 + offset.x * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.x = gx;
		this.guiTexture.pixelInset = inset;
		float gy = (Screen.height - offset.y * scaleFactor);
		inset = this.guiTexture.pixelInset;
		inset.y = gy;
		this.guiTexture.pixelInset = inset;

		
		
	}
	
	public virtual void playButtonSound()
	{
	  this.audio.PlayOneShot(myClip);
	}
	public virtual void SlideTopGuiIn()
	{
		topGuiOut = false;
		
		float gy = (Screen.height - offset.y * scaleFactor);
		Rect inset = this.guiTexture.pixelInset;
		inset.y = gy;
		this.guiTexture.pixelInset = inset;
		
	}
	
	public virtual void SlideTopGuiOut()
	{
		topGuiOut = true;
		
		// With height 1000, scale 0.5, offset.y 100 and topOffset 148, y moves from 950 when in to
		// 1000 - 124 = 876 when out.
		float gy = (Screen.height - (offset.y + topOffset) * scaleFactor);
		Rect inset = this.guiTexture.pixelInset;
		inset.y = gy;
		this.guiTexture.pixelInset = inset;
		
	}
	public virtual void OnMouseDown () 
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "TopButtonPressed", buttonIndex);	
		playButtonSound();
	}
	
	public virtual void OnMouseUp () {
		// A touch lights the button in Update; the release unlights it.
		this.guiTexture.texture = unLitTexture;
		NotificationCenter.DefaultCenter().PostNotification(this, "TopButtonReleased", buttonIndex);
	}

	
	public virtual void slideOutTopButtons()
	{
		
	}
	
	public virtual void slideInTopButtons()
	{
		
	}
	
	
	// Update is called once per frame
	public virtual void  Update (){
	    // x is rewritten every frame from offset.x, so a change to offset.x takes effect live;
	    // scaleFactor, though, stays as Start computed it.
	    float gx = offset.x * scaleFactor;
		Rect inset = this.guiTexture.pixelInset;
		inset.x = gx;
		this.guiTexture.pixelInset = inset;
		for (int i = 0; i <Input.touchCount; ++i) {
			
			Touch touch = Input.GetTouch(i);
			
			if (touch.phase == TouchPhase.Began&&this.guiTexture.HitTest(touch.position)) {
				touchCount++;
				this.guiTexture.texture = litTexture;
			}
			
		}
	
	}
}

/*
 * Drives the options button at the top left, 200 reference units square and offset.y down from the
 * top. While myTrainMgr.gameRunning, a press posts OptionButtonPressed and plays myClip. A release
 * posts OptionButtonReleased and toggles the top bar: the button moves itself down or back and
 * posts SlideTopGuiOut or SlideTopGuiIn, which TopButtonScript handles so its buttons move along
 * with it. topGuiOut records which way the next release goes.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[System.Serializable]
public class TopButtonOrangeScript : MonoBehaviour {
	
	public int touchCount;
	public Texture2D unLitTexture;
	public Texture2D litTexture;
	

	public float scaleFactor;
	public Vector2 offset;
	
	public float guiSize;
	
	public bool topGuiOut;
	
	public AudioClip myClip;
	
	public TrainMgrMain myTrainMgr;
	
	public virtual void Start () {
		
		topGuiOut = false;
		
		guiSize = Gui_Manager.guiSize;
		scaleFactor = (Screen.width  / guiSize);
		
		Rect inset;
		float gwidth = 200 * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.width = gwidth;
		this.guiTexture.pixelInset = inset;
		float gheight = 200 * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.height = gheight;
		this.guiTexture.pixelInset = inset;
		
		
		float gx = 0 + offset.x * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.x = gx;
		this.guiTexture.pixelInset = inset;
		// pixelInset y counts up from the bottom, so this puts the button's lower edge
		// offset.y*scaleFactor below the top. With height 1000, scale 0.5 and offset.y 250 that is
		// 875.
		float gy = (Screen.height - offset.y * scaleFactor);
		inset = this.guiTexture.pixelInset;
		inset.y = gy;
		this.guiTexture.pixelInset = inset;

		
		
	}
	
	public virtual void playButtonSound()
	{
	  this.audio.PlayOneShot(myClip);
	}
	
	public virtual void OnMouseDown () 
	{
		
		if(myTrainMgr.gameRunning)
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "OptionButtonPressed");		
			playButtonSound();
		}
		
	}
		
	public virtual void OnMouseUp () {
		
		// A touch lights the button in Update, even while the game is not running; the release
		// unlights it.
		this.guiTexture.texture = unLitTexture;
		if(myTrainMgr.gameRunning)
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "OptionButtonReleased");
			
			if(topGuiOut)
			{
				slideInTopButtons();
				NotificationCenter.DefaultCenter().PostNotification(this, "SlideTopGuiIn");	
				topGuiOut = false;
			}
			else
			{
				slideOutTopButtons();
				NotificationCenter.DefaultCenter().PostNotification(this, "SlideTopGuiOut");
				topGuiOut = true;
			}	
		}
	}

	
	public virtual void slideOutTopButtons()
	{
		// This drops the button 148 reference units below its resting place: with the numbers
		// above, 1000 - 398 * 0.5 = 801, which is 74 pixels lower. The 148 matches the default
		// topOffset in TopButtonScript.
		float gy = (Screen.height - (offset.y + 148 ) * scaleFactor);
		Rect inset = this.guiTexture.pixelInset;
		inset.y = gy;
		this.guiTexture.pixelInset = inset;
	}
	
	public virtual void slideInTopButtons()
	{
		float gy = (Screen.height - offset.y * scaleFactor);
		Rect inset = this.guiTexture.pixelInset;
		inset.y = gy;
		this.guiTexture.pixelInset = inset;
	}
	
	
	// Update is called once per frame
	public virtual void  Update (){
	    	
		for (int i = 0; i <Input.touchCount; ++i) {
			
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began&&this.guiTexture.HitTest(touch.position)) {
				touchCount++;
				this.guiTexture.texture = litTexture;
			}
			
		}
	
	}
}

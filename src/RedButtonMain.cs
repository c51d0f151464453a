/*
 * Drives the brake button at the lower left, offset.x in from the left edge and offset.y up from
 * the bottom, sized 400 reference units. StartedGame and StoppedGame toggle gameStarted. A press
 * while started lights the button, posts RedStopButton and repeatedly lowers the speed through the
 * SetGlobalSpeed component on speedControl. A release always unlights the button and cancels the
 * repetition, but posts RedStopReleased only while the game is started.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[System.Serializable]
public class RedButtonMain : MonoBehaviour {
	
	public int touchCount;
	public Texture2D unLitTexture;
	public Texture2D litTexture;
	
	public GameObject speedControl;
	public float scaleFactor;
	public Vector2 offset;
	
	public float guiSize;
	
	public bool gameStarted;
	
	public virtual void Start () {
		
		gameStarted = false;
		
		guiSize = Gui_Manager.guiSize;
		scaleFactor = (Screen.width  / guiSize);
		
		Rect inset;
		float gwidth = 400 * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.width = gwidth;
		this.guiTexture.pixelInset = inset;
		float gheight = 400 * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.height = gheight;
		this.guiTexture.pixelInset = inset;
		
		
		float gx = 0 + offset.x * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.x = gx;
		this.guiTexture.pixelInset = inset;
		float gy = 0 + offset.y * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.y = gy;
		this.guiTexture.pixelInset = inset;
				
		NotificationCenter.DefaultCenter().AddObserver(this, "StartedGame");
		NotificationCenter.DefaultCenter().AddObserver(this, "StoppedGame");
	}
	
	public virtual void StoppedGame()
	{
		gameStarted = false;
	}
	
	public virtual void StartedGame()
	{
		gameStarted = true;
	}
	public virtual void OnMouseDown () 
	{
		if(gameStarted == true)
		{
			this.guiTexture.texture = litTexture;
			// The first call comes almost at once, and calls repeat every 0.002 seconds until
			// OnMouseUp cancels them, so the speed keeps dropping as long as the button is held.
			InvokeRepeating("dropSpeed", .0001f, .002f);
			NotificationCenter.DefaultCenter().PostNotification(this, "RedStopButton");
			
		}
	}
	
	public virtual void dropSpeed()
	{
		((SetGlobalSpeed)speedControl.GetComponent(typeof(SetGlobalSpeed))).DecreaseSpeed();
	}
	
	public virtual void OnMouseUp () {
		this.guiTexture.texture = unLitTexture;
		CancelInvoke("dropSpeed");
		if(gameStarted == true)
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "RedStopReleased");
		}
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	    	
		for (int i = 0; i <Input.touchCount; ++i) {
			
			Touch touch = Input.GetTouch(i);
			// Unlike the mouse path, a touch that begins on the button lights it and posts
			// CyanPress even before the game starts.
			if (touch.phase == TouchPhase.Began&&this.guiTexture.HitTest(touch.position)) {
				touchCount++;
				this.guiTexture.texture = litTexture;
				NotificationCenter.DefaultCenter().PostNotification(this, "CyanPress");
			}
			
		}
	
	}
}

/*
 * Drives the throttle button at the lower right of the screen. Start sizes it to 400 reference
 * units square, scaled by Screen.width over Gui_Manager.guiSize, and places it offset.x in from
 * the right edge and offset.y up from the bottom. The StartedGame and StoppedGame notifications
 * toggle gameStarted, and a press only works while it is set. A press lights the button, posts
 * GreenGoButton and repeatedly calls addSpeed, which raises the speed and burns coal; OnMouseUp
 * cancels the repetition.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[System.Serializable]
public class GreenButtonMain : MonoBehaviour {
	
	public int touchCount;
	public Texture2D unLitTexture;
	public Texture2D litTexture;
	
	public GameObject speedControl;
	public GameObject coalControl;
	
	public float scaleFactor;
	public Vector2 offset;
	
	public float guiSize;
	
	public bool gameStarted;
	
	public virtual void Start () {
		
		gameStarted = false;
		
		guiSize = Gui_Manager.guiSize;
		
		// Screen.width is an int but guiSize is a float, so this is float division: a
		// 1000-pixel-wide screen gives 0.5, which makes the button 200 pixels square.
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
		
		// x is measured back from the right edge: with width 1000, scale 0.5 and offset.x 500, x
		// is 750, so the 200-pixel button spans 750 to 950.
		float gx = Screen.width - offset.x * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.x = gx;
		this.guiTexture.pixelInset = inset;
		float gy = offset.y * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.y = gy;
		this.guiTexture.pixelInset = inset;
        NotificationCenter.DefaultCenter().AddObserver(this, "StartedGame");
        NotificationCenter.DefaultCenter().AddObserver(this, "StoppedGame");

	}
                                    public virtual void StartedGame()
{
    gameStarted = true;
}

                                    public virtual void StoppedGame()
{
    gameStarted = false;
}
	
	public virtual void OnMouseDown () {
		if(gameStarted == true)
		{
			this.guiTexture.texture = litTexture;
			//adding in the speed increase start here.
			InvokeRepeating("addSpeed", 0.0001f, .002f);
            NotificationCenter.DefaultCenter().PostNotification(this, "GreenGoButton");
        }
    }
                                    public virtual void BurnCoal()
{
    ((coalScript)coalControl.GetComponent(typeof(coalScript))).CoalReduce();
}

                                    public virtual void addSpeed()
{
    ((SetGlobalSpeed)speedControl.GetComponent(typeof(SetGlobalSpeed))).InreaseSpeed();
    BurnCoal();
}
	
	/// <summary>
	/// The button is unlit and the repeating addSpeed cancelled even if "StoppedGame" arrived
	/// mid-press; the release is posted only while the game is started.
	/// </summary>
	public virtual void OnMouseUp () {
		this.guiTexture.texture = unLitTexture;
		CancelInvoke("addSpeed");
		if(gameStarted == true)
		{
			
			NotificationCenter.DefaultCenter().PostNotification(this, "GreenGoButtonReleased");
		}
		
	}
	
	
	
	// Update is called once per frame
	public virtual void  Update (){
	    	
		// A touch only lights the button here, whatever the value of gameStarted.
		for (int i = 0; i <Input.touchCount; ++i) {
			
			Touch touch = Input.GetTouch(i);
			
			if (touch.phase == TouchPhase.Began&&this.guiTexture.HitTest(touch.position)) {
				touchCount++;
				this.guiTexture.texture = litTexture;
			}
			
		}
	
	}
}

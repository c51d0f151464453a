using UnityEngine;

/// <summary>
/// Horn button. The horn sounds on release, and a second tap within one second changes the music
/// track.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class ButtonOrangeScript : MonoBehaviour {
	
	#region Variables
	//Touch and Display Functionality
	public int touchCount ;   		//Touch Count
	public Texture2D unLitTexture ;		//Default Button Texture
	public Texture2D litTexture ;		//Button Pressed Texture
	
	
    //Resolution Independence
	public float scaleFactor ;  // How much I will need to scale the gui
	public Vector2 offset ;
	public float guiSize;
	
	public float lastClick ;
	
	public GameObject musicObj;
	
	public TrainMgrMain myTrainMgr ;
	#endregion
	
	#region Sound
	public AudioClip myClip ;
	#endregion
	
	#region Button Processing
	public virtual void Awake (){
		//Set Initial Button Texture
		guiTexture.texture = unLitTexture ;
	}
	
	public virtual void  OnMouseDown (){
		if(myTrainMgr.gameRunning){
			//Change button texture to indicate lit
			guiTexture.texture = litTexture ;
			//Post notification saying the button was pressed
			NotificationCenter.DefaultCenter().PostNotification(this, "HornButtonPressed") ;
		}
	}
	
	public virtual void  OnMouseUp (){
		if(myTrainMgr.gameRunning){
			//Change button texture to indicate unlit
			guiTexture.texture = unLitTexture ;
			//Post notification saying the button was released
			NotificationCenter.DefaultCenter().PostNotification(this, "HornButtonReleased") ;
			//Sound effect
			playTootSound();
		}
	
		//The texture is still pressed, reset it (a touch lights it even while the game is not running)
		guiTexture.texture = unLitTexture ;
	}
	
	public virtual void  playTootSound (){
    	audio.PlayOneShot(myClip);
	}
	
	#endregion
	
	
	public virtual void  Start (){
		
		//See what% we should have the gui elements
		
		guiSize = Gui_Manager.guiSize;//Figure out what GUI size we should work with using the resolution %
		scaleFactor = Screen.width/guiSize;
		
		
		
		//Scale the gui
		
		float xScale = 200*scaleFactor;
		Rect rect = guiTexture.pixelInset ;
		float yScale;
		Rect rect1;
		
		rect.width = xScale ;
		
		guiTexture.pixelInset = rect;
		
		yScale = 200*scaleFactor;
		rect1 = guiTexture.pixelInset ;
		rect1.height = yScale ;
		
		
		guiTexture.pixelInset = rect1 ;

		//Then worry about where to place it
		float xPos = offset.x*scaleFactor;
		Rect rect2 = guiTexture.pixelInset;
		rect2.x = xPos;
		
		guiTexture.pixelInset = rect2;
		
		float yPos;
		Rect rect3 = guiTexture.pixelInset;
		yPos = offset.y*scaleFactor;
		rect3.y = yPos;
		
		
		guiTexture.pixelInset = rect3 ;
		
	}
	
	public virtual void Update (){
		// Touches are read directly, so double taps are detected separately from the mouse events.
		// This path runs even when the game is not running.
		for(int i = 0 ; i < Input.touchCount ; i++){
			Touch touch = Input.GetTouch(i);
			
			//Go through any touches we may register from the player
			//On the correct touch
			if(touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position )){
			
				//Double tap changes the music track
				if(Time.time - lastClick < 1f){
					((BackgroundMusicVolume)musicObj.GetComponent(typeof(BackgroundMusicVolume))).ChangeTrack();
				}
				// lastClick is updated after the check, so three quick taps change the track
				// twice.
				lastClick = Time.time;
				touchCount++; //And increment touch count
				//Change button sprite
				guiTexture.texture = litTexture ;
			}	
		}
	}
}

using UnityEngine;

/// <summary>
/// Camera-switch button. Presses are ignored until the StartedGame notification arrives.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class BlueButtonScript : MonoBehaviour {
	
	#region Variables
	//Touch and Display Functionality
	public int touchCount ;   		//Touch Count
	public Texture2D unLitTexture ;		//Default Button Texture
	public Texture2D litTexture ;		//Button Pressed Texture
	
	/// <summary>
	/// Indexed by camera number, so it needs at least seven entries (0 to 6) for the views that
	/// parent_camera shows.
	/// </summary>
	public Texture2D[] numbers ;		//Array of textures showing the current camera number
	
    //Resolution Independence
	public float scaleFactor ;  // How much I will need to scale the gui
	public Vector2 offset ;
	public float guiSize;
	
	public bool gameStarted ;
	
	public GameObject myCaveStateObj ;
	public bool inCaveState ;
	#endregion
	
	#region Sound
	public AudioClip myClip ;
	#endregion
	
	public virtual void  playButtonSound (){
    	audio.PlayOneShot(myClip);
	}
	
	public virtual void  OnMouseDown (){
		if(gameStarted){
			//Post notification saying the camera button was pressed
			NotificationCenter.DefaultCenter().PostNotification(this, "CameraButtonPressed");
			//Sound effect
			playButtonSound();
		}
	}
	
	public virtual void  OnMouseUp (){
		if(gameStarted){
		//Post notification saying the camera button was released
		NotificationCenter.DefaultCenter().PostNotification(this, "CameraGoButtonReleased");
		}
	}
	
	
	// Use this for initialization
	public virtual void  Start (){
		
		// This is cleared in Start. A StartedGame posted before Start runs would be overwritten
		// here.
		gameStarted = false ;
		//See what% we should have the gui elements
		guiSize = Gui_Manager.guiSize;
		// Sizes scale with screen width. For example, with guiSize 1024 on a 2048-pixel-wide
		// screen, the factor is 2 and the button is 400 px.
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
		float xPos = Screen.width - offset.x*scaleFactor;
		Rect rect2 = guiTexture.pixelInset;
		rect2.x = xPos;
		
		guiTexture.pixelInset = rect2;
		
		float yPos;
		Rect rect3 = guiTexture.pixelInset;
		yPos = offset.y*scaleFactor;
		rect3.y = yPos;
		
		
		guiTexture.pixelInset = rect3 ;
		
		//Listen for the start of the game
		NotificationCenter.DefaultCenter().AddObserver(this, "StartedGame"); 
		NotificationCenter.DefaultCenter().AddObserver(this, "StoppedGame");
	}
	
	public virtual void  StoppedGame (){
		gameStarted = false ;
	}
	
	public virtual void  StartedGame (){
		gameStarted = true ;
	}
	
	public virtual void Update (){
		inCaveState = ((Camera1_script)myCaveStateObj.GetComponent(typeof(Camera1_script))).inCave ;
		
	}
}

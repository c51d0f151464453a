using UnityEngine;

/// <summary>
/// Right points button. It lights on press and goes back to unlit when the left button is released,
/// so only one of the pair looks active at a time.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class ButonRightYellow : MonoBehaviour {
	
	#region Variables
	//Touch and Display Functionality
	public int touchCount ;   		//Touch Count
	public Texture2D litTexture ;		//Lit texture
	public Texture2D unlitTexture ; 	//Resting texture
	public AudioClip myClip ; 			//Sound
	
    //Resolution Independence
	public float scaleFactor ;  // How much I will need to scale the gui
	public Vector2 offset ;
	public float guiSize;			//How big the internal resolution is of the gui
	
	public TrainMgrMain myTrainMgr ;
	#endregion
	
	/// <summary>
	/// It listens for the left button's release to unlight itself. That is the only path back to
	/// the unlit texture.
	/// </summary>
	public virtual void Awake (){
		//Set this as the initial texture for this object
		guiTexture.texture = unlitTexture ;
		
		//Listen for the switch to left being changed
		NotificationCenter.DefaultCenter().AddObserver(this, "SwitchLeftUp") ;
	}
	
	public virtual void  OnMouseDown (){
		if(myTrainMgr.gameRunning){
			//Change the texture to the lit version
			guiTexture.texture = litTexture ;
			
			//Post message saying the player started switching right
			NotificationCenter.DefaultCenter().PostNotification(this, "SwitchRight") ;
			
			//PostMessage to the points saying highlight right
			NotificationCenter.DefaultCenter().PostNotification(this, "SwitchPointsRight") ;
		}
	}
	
	public virtual void  OnMouseUp (){
		if(myTrainMgr.gameRunning){
			//Post message saying the right switch was released
			NotificationCenter.DefaultCenter().PostNotification(this, "SwitchRightUp") ;
			//Sound effect
			playButtonSound();
		}
	}
	
	public virtual void  SwitchLeftUp (){
		guiTexture.texture = unlitTexture ;
	}
	
	#region Sound
	public virtual void  playButtonSound (){
    	audio.PlayOneShot(myClip);
	}
	#endregion
	
	#region Text And Graphics
	
	public virtual void  Start (){
		
		//See what% we should have the gui elements
		guiSize = Gui_Manager.guiSize;//Figure out what GUI size we should work with using the resolution %
		
		// guiSize comes from Gui_Manager. If it is zero, the scale becomes infinite.
		scaleFactor = Screen.width/guiSize;
		
		//Scale the gui
		
		float xScale = 180*scaleFactor;
		Rect rect = guiTexture.pixelInset ;
		float yScale;
		Rect rect1;
		
		rect.width = xScale ;
		
		guiTexture.pixelInset = rect;
		
		yScale = 180*scaleFactor;
		rect1 = guiTexture.pixelInset ;
		rect1.height = yScale ;
		
		
		guiTexture.pixelInset = rect1 ;
		
		//Then worry about where to place it
		float xPos = Screen.width/2f + offset.x*scaleFactor;
		Rect rect2 = guiTexture.pixelInset;
		rect2.x = xPos;
		
		guiTexture.pixelInset = rect2;
		
		float yPos;
		Rect rect3 = guiTexture.pixelInset;
		yPos = offset.y*scaleFactor;
		rect3.y = yPos;
		
		
		guiTexture.pixelInset = rect3 ;
	}
	
	#endregion
}

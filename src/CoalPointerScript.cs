using UnityEngine;

[System.Serializable]
public class CoalPointerScript : MonoBehaviour {
	
	#region Variables
	public float coalPointerAngle; //Angle of the coal needle
	public float myCoalLeft ;
	
	public float speedScale = 1; //Dynamically controlled by the time of day / speed ratio

	public GameObject myCoal ;
	#endregion
	
	#region Screen Scale Variables
	public float xoffset = 0;
	public Vector3 myPos = new Vector3(10, 10, 10) ;
	public GameObject thisObj ;
	
	public float scaleFactor ;
	public float guiSize;
	
	#endregion
	
	#region Awake
	public virtual void  Awake (){
		//See what % we should have the gui elements
		guiSize = Gui_Manager.guiSize;
		scaleFactor = Screen.width/guiSize;
	}
	#endregion
	
	#region Update Pointer According To Coal
	
	public virtual void  updateCoalPointer ( float myAngle  ){
		((RotatingPointer)GetComponent(typeof(RotatingPointer))).angle = myAngle;
	}
	
	
	#endregion
	
	#region Scale And Place
	public virtual void  Start (){
		//See what % we should have the gui elements
		guiSize = Gui_Manager.guiSize;
		scaleFactor = Screen.width/guiSize;
		
		//Then worry about where to place it
		float xPos = Screen.width - xoffset*scaleFactor;
		Vector3 localPos   = transform.localPosition;
		localPos.x = xPos ;
		transform.localPosition = localPos;
	}
	#endregion
	
	#region Update
	public virtual void  Update (){
		myCoalLeft = ((coalScript)myCoal.GetComponent(typeof(coalScript))).coalLeft ;
		
		//Do the readout properly here
		coalPointerAngle = 60 - (100 - myCoalLeft )*3 ;
		
		//Update the pointer according to the amount of coal we have left
		updateCoalPointer(coalPointerAngle);
	}
	#endregion
}

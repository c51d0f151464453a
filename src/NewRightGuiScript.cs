/*
 * Shows the right panel and swaps its texture by notification. GreenGoButton, posted by
 * GreenButtonMain, lights it green, CameraButtonPressed lights it blue, and each release restores
 * the unlit texture. Start scales the panel to 727 by 419 reference units and places it offset.x
 * in from the right edge and offset.y up from the bottom.
 */
using UnityEngine;
[System.Serializable]
public class NewRightGuiScript : MonoBehaviour {
	
	public Texture2D unLitTexture;
	public Texture2D greenLitTexture;
	public Texture2D blueLitTexture;
	public Texture2D bothLitTexture;
	
	public float scaleFactor;
	public Vector2 offset;
	
	public float guiSize;
		
	// Use this for initialization
	public virtual void  Awake (){
	
		
		NotificationCenter.DefaultCenter().AddObserver (this, "GreenGoButton");
		NotificationCenter.DefaultCenter().AddObserver (this, "GreenGoButtonReleased");
		NotificationCenter.DefaultCenter().AddObserver (this, "CameraButtonPressed");
		// This release is paired with CameraButtonPressed under a different name, so the poster
		// must use CameraGoButtonReleased exactly.
		NotificationCenter.DefaultCenter().AddObserver (this, "CameraGoButtonReleased");
		
	}
	
	public virtual void Start () {
		
		guiSize = Gui_Manager.guiSize;
		scaleFactor = (Screen.width  / guiSize);
		
		Rect inset;
		float gwidth = 727 * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.width = gwidth;
		this.guiTexture.pixelInset = inset;
		float gheight = 419 * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.height = gheight;
		this.guiTexture.pixelInset = inset;
		
		// With Screen.width 2000 the scale is 1, and an offset.x of 727 gives x 1273, so the
		// 727-wide panel ends exactly at the right edge.
		float gx = Screen.width - offset.x * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.x = gx;
		this.guiTexture.pixelInset = inset;
		float gy = offset.y * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.y = gy;
		this.guiTexture.pixelInset = inset;
		
		
		
		
	}
	

                                    public virtual void CameraButtonPressed()
{
    this.guiTexture.texture = blueLitTexture;
}

                                    public virtual void CameraGoButtonReleased()
{
    this.guiTexture.texture = unLitTexture;
}

                                    public virtual void GreenGoButton()
{
    this.guiTexture.texture = greenLitTexture;
}

                                    public virtual void GreenGoButtonReleased()
{
    this.guiTexture.texture = unLitTexture;
}








}

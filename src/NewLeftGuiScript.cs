/*
 * Shows the left panel and swaps its texture by notification: RedStopButton lights it red,
 * HornButtonPressed lights it orange, and either release restores the unlit texture. Start scales
 * the panel to 727 by 419 reference units but sets neither x nor y, so the inset keeps whatever
 * position it already had.
 */
using UnityEngine;
[System.Serializable]
public class NewLeftGuiScript : MonoBehaviour {
	
	public Texture2D unLitTexture;
	public Texture2D redLitTexture;
	public Texture2D orangeLitTexture;
	public Texture2D bothLitTexture;
	

	public float scaleFactor;
	public float guiSize;
	

	// Use this for initialization
	public virtual void  Awake (){
	
        // Registering in Awake puts these observers in place before other objects' Start runs. A
        // release always sets unLitTexture, so releasing one button clears the light even if the
        // other button is still held.
        NotificationCenter.DefaultCenter().AddObserver(this, "RedStopButton");
        NotificationCenter.DefaultCenter().AddObserver(this, "RedStopReleased");
        NotificationCenter.DefaultCenter().AddObserver(this, "HornButtonPressed");
        NotificationCenter.DefaultCenter().AddObserver(this, "HornButtonReleased");
	}
	
	public virtual void  Start (){
	
		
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
		
		
	}
	

                                    public virtual void HornButtonPressed()
{
    this.guiTexture.texture = orangeLitTexture;
}

                                    public virtual void HornButtonReleased()
{
    this.guiTexture.texture = unLitTexture;
}

                                    public virtual void RedStopButton()
{
    this.guiTexture.texture = redLitTexture;
}

                                    public virtual void RedStopReleased()
{
    this.guiTexture.texture = unLitTexture;
}





}

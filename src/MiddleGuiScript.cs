/*
 * Shows the centre control panel and swaps its texture by notification. ChangeDirection lights the
 * middle, SwitchLeft and SwitchRight light the sides, and each matching release restores the unlit
 * texture. Start sizes the panel to 727 by 210 reference units and centres it horizontally,
 * offset.y up from the bottom.
 */
using UnityEngine;
[System.Serializable]
public class MiddleGuiScript : MonoBehaviour {
	
	public Texture2D unLitTexture;
	public Texture2D leftLitTexture;
	public Texture2D middleLitTexture;
	public Texture2D rightLitTexture;
	
	public Vector2 offset;

	
	public float scaleFactor;
	public float guiSize;

	// Use this for initialization
	public virtual void  Awake (){

		// Registering in Awake, which runs before Start on objects loaded with the scene, lets the
		// panel catch notifications that other scripts post from their Start.
		NotificationCenter.DefaultCenter().AddObserver (this, "ChangeDirection");
		NotificationCenter.DefaultCenter().AddObserver (this, "MiddleRelease");
		NotificationCenter.DefaultCenter().AddObserver (this, "SwitchLeft");
		NotificationCenter.DefaultCenter().AddObserver (this, "SwitchLeftUp");
		NotificationCenter.DefaultCenter().AddObserver (this, "SwitchRight");
		NotificationCenter.DefaultCenter().AddObserver (this, "SwitchRightUp");

				
		
	}
                                    public virtual void ChangeDirection()
{
    this.guiTexture.texture = middleLitTexture;

}
                                    public virtual void MiddleRelease()
{
    this.guiTexture.texture = unLitTexture;

}
                                    public virtual void SwitchLeft()
{
    this.guiTexture.texture = leftLitTexture;

}
                                    public virtual void SwitchLeftUp()
{
    this.guiTexture.texture = unLitTexture;

}
                                    public virtual void SwitchRight()
{
    this.guiTexture.texture = rightLitTexture;

}
                                    public virtual void SwitchRightUp()
{
    this.guiTexture.texture = unLitTexture;

}
	public virtual void Start () {
		
		guiSize = Gui_Manager.guiSize;
	
		scaleFactor = (Screen.width  / guiSize);
		
		Rect inset;
		float gwidth = 727.0f * scaleFactor;
		// The inset is a Rect, a struct copy, so each field is edited on the copy and then written
		// back.
		inset = this.guiTexture.pixelInset;
		inset.width = gwidth;
		this.guiTexture.pixelInset = inset;
		
		float gheight = 210 * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.height = gheight;
		this.guiTexture.pixelInset = inset;
		
		
		// This reads the width set just above, so it must come after it. With width 1000 and scale
		// 0.5 the panel is 363.5 wide and x is 500 - 181.75 = 318.25. Screen.width/2 is integer
		// division, so an odd width loses half a pixel.
		float gx = (Screen.width/2) - (this.guiTexture.pixelInset.width/2);
		inset = this.guiTexture.pixelInset;
		inset.x = gx;
		this.guiTexture.pixelInset = inset;
		
		float gy = offset.y * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.y = gy;
		this.guiTexture.pixelInset = inset;
		
		
	}
				
}

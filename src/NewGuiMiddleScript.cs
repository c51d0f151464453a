/*
 * Stretches the middle backdrop across the full screen width from x 0. It is 419 reference units
 * tall and raised offset.y from the bottom, so on a 1000-pixel-wide screen it is 209.5 pixels
 * tall.
 */
using UnityEngine;
[System.Serializable]
public class NewGuiMiddleScript : MonoBehaviour {
	
	public Texture2D middleTexture;
	
	public float scaleFactor;
	public Vector2 offset;
	
	public float guiSize;
	
	// Use this for initialization
	public virtual void  Start (){
	
		
		guiSize = Gui_Manager.guiSize;
		scaleFactor = (Screen.width  / guiSize);
		
		Rect inset;
		// The width ignores scaleFactor, so the strip always spans the screen.
		float gwidth = Screen.width;
		inset = this.guiTexture.pixelInset;
		inset.width = gwidth;
		this.guiTexture.pixelInset = inset;
		float gheight = 419.0f * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.height = gheight;
		this.guiTexture.pixelInset = inset;
		
		float gx = 0;
		inset = this.guiTexture.pixelInset;
		inset.x = gx;
		this.guiTexture.pixelInset = inset;
		
		float gy = offset.y * scaleFactor;
		inset = this.guiTexture.pixelInset;
		inset.y = gy;
		this.guiTexture.pixelInset = inset;
		
		
	}
		
}

/*
 * Draws a texture rotated by angle about its own centre on each GUI pass. Start sets the centre
 * from offset in GUI coordinates, where y counts down from the top, so Screen.height minus
 * offset.y*scaleFactor puts the centre offset.y up from the bottom.
 */
using UnityEngine;
[System.Serializable]
public class RotatingPointer : MonoBehaviour {
	
	public Texture2D texture;
	public float angle;
	public Vector2 size = new Vector2(128,128);
	public Vector2 pos = new Vector2(0,0);
	public Rect rect;
	public Vector2 pivot;
	public Matrix4x4 matrixBackup;
	public Vector2 offset;
	public Vector2 originalSize;
	
	public float scaleFactor;
	public float guiSize;
	
	public virtual void  Start (){
		guiSize = Gui_Manager.guiSize;
		scaleFactor = (Screen.width  / guiSize);
		Vector3 localPos;
		float gx = offset.x * scaleFactor;
		localPos = this.transform.localPosition;
		localPos.x = gx;
		this.transform.localPosition = localPos;
		float gy = (Screen.height - (offset.y * scaleFactor));
		localPos = this.transform.localPosition;
		localPos.y = gy;
		this.transform.localPosition = localPos;
		
		 UpdateSettings();
		
	}
	
	public virtual void  UpdateSettings (){
	
		size = new Vector2(originalSize.x * scaleFactor,originalSize.y * scaleFactor);
		
		pos = new Vector2(this.transform.localPosition.x, this.transform.localPosition.y);
		// The rect is centred on pos, so pivot always equals pos: originalSize 128 at scale 0.5
		// with pos (100, 500) gives rect (68, 468, 64, 64) and pivot (100, 500).
		rect = new Rect(pos.x - size.x*0.5f, pos.y - size.y*0.5f, size.x, size.y);
		pivot = new Vector2(rect.xMin + rect.width*0.5f, rect.yMin + rect.height*0.5f);
	
	}
	
	public virtual void OnGUI (){
	
		UpdateSettings();
		matrixBackup = GUI.matrix;
		GUIUtility.RotateAroundPivot(angle,pivot); 
		GUI.DrawTexture(rect,texture);
		// Restoring the matrix keeps the rotation from applying to GUI drawn after this.
		GUI.matrix = matrixBackup;
	
	}
	
}

using UnityEngine;

public class AdClicker : MonoBehaviour {
	
	public GameObject adControlGO;
	public float yMinRegion;
	
	// Use this for initialization
	public void Start () {
		// Clicks in the lowest 26% of the screen are ignored, for example below 520 pixels on a
		// 2000-pixel-high screen. Read once at start, so a later resize keeps the old limit.
		yMinRegion = Screen.height*0.26f;
	}
	
	public void  OnMouseDown (){
		// only respond to clicks above the bottom toolbar region
		if(Input.mousePosition.y > yMinRegion){
			StartCoroutine(((AdCamera)adControlGO.GetComponent(typeof(AdCamera))).IAP_AdClicked());		
		}
	}
	
	public void Main (){

	}
}

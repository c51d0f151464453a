/*
 * Cycles the object's material texture through the first three engineMap entries each time a
 * TopButtonPressed notification carries the value 6.
 */
using UnityEngine;

public class ChangeEngineColour :  MonoBehaviour {
	
	public Texture[] engineMap;
	public int engineMapIndex;
	
	public void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this, "TopButtonPressed");
		engineMapIndex = 0;
	}
	
	
	public void changeEngineColour () {
		engineMapIndex++;
		// Wraps after index 2, so engineMap needs at least three textures.
		if(engineMapIndex > 2)
			engineMapIndex = 0;
		renderer.material.mainTexture = engineMap[engineMapIndex];
	
	}
	
	public void TopButtonPressed (Notification notification) { 		
		if(object.Equals(notification.data, 6))
			changeEngineColour();
	}
}

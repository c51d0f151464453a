/*
 * Shows a hidden GUI texture for six seconds when "NoMoreCoal" arrives; the flag is never cleared,
 * so only the first notification displays it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CoalGuiScript : MonoBehaviour {
	
	public bool displayedNeedMoreCoalSign ;
	
	public virtual void  Awake (){
		//Listen for the coal empty message
		NotificationCenter.DefaultCenter().AddObserver(this, "NoMoreCoal");
		//Disable yourself to start
		guiTexture.enabled = false ;
	}
	
	public virtual IEnumerator NoMoreCoal (){
		if(!displayedNeedMoreCoalSign){
			displayedNeedMoreCoalSign = true ;
			guiTexture.enabled = true;
			yield return new WaitForSeconds(6);
			guiTexture.enabled = false ;
		}
		
	}
}

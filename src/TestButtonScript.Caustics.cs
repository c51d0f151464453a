/*
 * Flips the caustics flag, shows or hides causticObj to match, and draws a button labelled with
 * the new state.
 */
using UnityEngine;

public partial class TestButtonScript {
	
	public virtual void ToggleCaustics ()
	{
		
		caustics = ! caustics;
		if(caustics == true)
		{
			causticObj.SetActive(true);
			causticsText = "Caustics On";
		}
		else
		{
			causticObj.SetActive(false);
			causticsText = "Caustics Off";
		}
		
		GUI.Button(new Rect(40,10,150,50),new GUIContent(causticsText));
		
		
	}
}

/*
 * Draws two immediate-mode buttons. The animals button flips the animals flag, activates or
 * deactivates penguinObj to match, and swaps its label between "Animals On" and "Animals Off".
 */
using UnityEngine;
[System.Serializable]
public partial class TestButtonScript : MonoBehaviour {
	
	public GameObject causticObj;
	
	public bool caustics;
	public bool animals;
	public GameObject penguinObj;
	
	public string animalText = "Animals On";
	public string causticsText = "Caustics On";
	
	// Use this for initialization
	public virtual void  Start (){
	
		
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
		
	}
	
	public virtual void ToggleAnimals ()
	{
		
		// animals starts false, so the first press turns penguinObj on.
		animals = ! animals;
		if(animals == true)
		{
			penguinObj.SetActive(true);
			animalText = "Animals On";
		}
		else
		{
			penguinObj.SetActive(false);
			animalText = "Animals Off";
		}
		
		GUI.Button(new Rect(40,70,150,50),new GUIContent(animalText));
		
		
	}
	
	
	public virtual void OnGUI () 
	{			
		if (GUI.Button(new Rect(40,10,150,50),causticsText)) ToggleCaustics();		
		if (GUI.Button(new Rect(40,70,150,50),animalText)) ToggleAnimals();
	
	}
	
}

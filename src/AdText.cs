using Boo.Lang.Runtime;
using UnityEngine;

public class AdText : MonoBehaviour {
	public string[] myText;
	public int languageIX;
	public GameObject BillboardGO;
	public string language;
	public Vector2 offset;
	public storeName store;
	
	// Use this for initialization
	public void  Start (){
		store = BillboardGO.GetComponent<BillboardMgr>().store;
		// Uses the enum name as text, so every case label must match a SystemLanguage name
		// exactly.
		language = Application.systemLanguage.ToString();
		switch (language) {
		    case "English":
		        languageIX = 0;
		        break;
		    case "German":
		        languageIX = 1;
		        break;
		    case "Spanish":
		        languageIX = 2;
		        break;
		    case "French":
		        languageIX = 3;
		        break;
		    case "Italian":
		        languageIX = 4;
		        break;
		    case "Japanese":
		        languageIX = 5;
		        break;
		    case "Korean":
		        languageIX = 6;
		        break;
		    case "Portuguese":
		        languageIX = 7;
		        break;
		    case "Russian":
		        languageIX = 8;
		        break;
		    case "Chinese":
		        languageIX = 9;
		        break;
		    // Any unlisted language falls back to the English row.
		    default:
		        languageIX = 0;
		        break;
		}
		if(store == storeName.GooglePlay){

			offset.x=0;
			// Special case, google ads all need to be shifted over by the following amount to the right.
			// This is because all the little google play localized ad copy points three across.
			Vector3 googlePos = transform.localPosition;
			// Sets an absolute x, so any x placed in the scene is replaced.
			googlePos.x = 0.022f;
			transform.localPosition = googlePos;
		}
		
		if(store == storeName.Amazon){
			offset.x=0.5f;
			// Special case for the left image in the billboard that needs to be moved to the center.
			Vector3 amazonPos = transform.localPosition;
			amazonPos.x = 0.14f;
			transform.localPosition = amazonPos;
		}
		
		// This line picks the language row for the billboard texture.
		// Looks confusing because it starts at index 1, not 0.
        offset.y = (languageIX + 1) * -0.1f;
		renderer.material.SetTextureOffset("_MainTex", offset);
		Debug.Log(RuntimeServices.op_Addition("Language is ", language));
	}
	
	public void Main (){

	}
}

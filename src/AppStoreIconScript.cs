/*
 * Copies the store setting from BillboardMgr on BillboardGO, then shows textures[0] for GooglePlay
 * or textures[1] for Amazon; any other store keeps the existing texture.
 */
using Boo.Lang.Runtime;
using UnityEngine;

public class AppStoreIconScript : MonoBehaviour {
	public GameObject BillboardGO;
	public storeName store;
	public Texture[] textures;
	
	// Use this for initialization
	public void  Start (){
		store=BillboardGO.GetComponent<BillboardMgr>().store;
		if(store == storeName.GooglePlay) renderer.material.mainTexture = textures[0];
		if(store == storeName.Amazon)     renderer.material.mainTexture = textures[1];
	}
	
	public void Main (){

	}
}

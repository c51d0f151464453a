/*
 * Holds the store value that the ad scripts read at Start.
 */
using UnityEngine;

public class BillboardMgr : MonoBehaviour {
	public storeName store;
	
	public void  Start (){
	}
	
	public void  Update (){
	}
	
	public void Main (){

	}
}

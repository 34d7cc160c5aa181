/*
 * Fills a scroll list at scene start with the editor items of each pack that GameData marks as
 * enabled.
 */
using UnityEngine;

public class editorPacks : MonoBehaviour {
	
	int[] packsState;
	public UIScrollList itemsList;
	public GameObject[] pack1;
	public GameObject[] pack2;
	public GameObject[] pack3;
	public GameObject[] pack4;
	public GameObject[] pack5;
	
		
	void Start () 
	{
		packsState = GameData.editorItemsState;
		setupItemsList();
	}
	
	void setupItemsList (){
		
		// Flags 0 to 4 match pack1 to pack5 in that order; only a value of 1 adds a pack, and the
		// array must hold at least five entries.
		if (packsState[0]==1){
			foreach (GameObject item in pack1){
				itemsList.AddItem(item);
			}
		}
		
		if (packsState[1]==1){
			foreach (GameObject item in pack2){
				itemsList.AddItem(item);
			}
		}
		
		if (packsState[2]==1){
			foreach (GameObject item in pack3){
				itemsList.AddItem(item);
			}
		}
		
		if (packsState[3]==1){
			foreach (GameObject item in pack4){
				itemsList.AddItem(item);
			}
		}
		
		if (packsState[4]==1){
			foreach (GameObject item in pack5){
				itemsList.AddItem(item);
			}
		}
		
	}
}

/*
 * Frees unused assets on wake, then asynchronously loads the scene named by GameData.levelToLoad,
 * with levelHUB for any value other than Menu or levelSelect.
 */
using UnityEngine;
using System.Collections;

public class loader : MonoBehaviour {
	public GameObject loaderCamera;
	
	void Awake(){
		Resources.UnloadUnusedAssets();
	}

	IEnumerator Start () {
		AsyncOperation async;
    	// ... yield on a new YieldInstruction that waits for the load to finish
		if (GameData.levelToLoad == "Menu"){
    		async = Application.LoadLevelAsync("Menu");
		} else if (GameData.levelToLoad == "levelSelect"){
			async = Application.LoadLevelAsync("levelSelect");
		} else 
    		async = Application.LoadLevelAsync("levelHUB");


		yield return async;
		Debug.Log("Loading complete");
		
		// Once the target scene is in, the loader object and its separate camera are removed.
		Destroy(this.gameObject);
		Destroy(loaderCamera);
	}
}

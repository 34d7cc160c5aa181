/*
 * Ends the level when "max_Neck" enters the trigger in Play mode, passing the parent transform to
 * the level loader.
 */
using UnityEngine;

public class finishLine : MonoBehaviour {

	// Use this for initialization
    levelLoad levelKeeper;
	void Start () {
        if (GameData.Mode == GameData.GameStatus.Play)
        {
            // The loader is found only in Play mode; the Editor check in OnTriggerEnter keeps the
            // null reference from being used.
            levelKeeper = GameObject.Find("LevelLoader").GetComponent<levelLoad> ();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    
	void OnTriggerEnter (Collider collision) {
        if (GameData.Mode == GameData.GameStatus.Editor)
        {
            return;
        }
        if (collision.gameObject.name == "max_Neck")
        {
            levelKeeper.LevelFinish (transform.parent);
         
        }
	  }
}

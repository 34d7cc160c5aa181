/*
 * Sets up GameData's delegates on wake, then loads either the warning-sign scene or the menu
 * directly.
 */
using UnityEngine;

public class loadMenu : MonoBehaviour {
	bool clicked;
	
	void Awake(){
		GameData.initDelegates();
	}
	
	public void goMenu () {

		Application.LoadLevel("warningSign");
			
	}
	
	public void fastMenu () {
		Application.LoadLevel("Menu");
	}

}

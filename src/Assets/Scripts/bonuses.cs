/*
 * In Awake, deactivates each bonus object whose PlayerPrefs flag equals 1; menuFunctions sets
 * FBBonus and UserHasRated to 1 when it pays those rewards.
 */
using UnityEngine;

public class bonuses : MonoBehaviour {

	public GameObject fbconnectBonus;
	public GameObject fbconnectBonus2;
	public GameObject ratebonus;
	public GameObject visitStoreBonus;

	void Awake () {
		if(PlayerPrefs.GetInt("FBBonus")==1){
				fbconnectBonus.SetActive(false);
				fbconnectBonus2.SetActive(false);
		}	
		if(PlayerPrefs.GetInt("UserHasRated")==1){
				ratebonus.SetActive(false);
		}	
		if(PlayerPrefs.GetInt("ballilandStore")==1){
				visitStoreBonus.SetActive(false);
		}
	}
}

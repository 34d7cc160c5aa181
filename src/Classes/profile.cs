/*
 * Fills the fame and game score labels from GameData at Start, and setScore refreshes the score
 * label again later.
 */
using UnityEngine;
using MiniJSON;

public class profile : MonoBehaviour
{
	int gs;
	public UILabel famePoints;
	public UILabel GlobalRank;
	public UILabel gameScore;
	// Use this for initialization
	void Start ()
	{
		famePoints.text = GameData.fame + "";
		gs = GameData.gameScore;
		// The "#,##" format turns 0 into an empty string, so zero is written out directly; 12345
		// shows as "12,345".
		gameScore.text = "[ffff00]Game Score: [-][ffffff]" + (gs == 0 ? "0" : gs.ToString ("#,##")) + " points[-]";
	}

	public void setScore ()
	{
		if (GameData.gameScore > 0) {
			gameScore.text = "[ffff00]Game Score:[-] [ffffff]" + GameData.gameScore.ToString ("#,##") + " points[-]";
		} else {
			gameScore.text = "[ffff00]Game Score: [-][ffffff]0 points[-]";
		}

	}
}

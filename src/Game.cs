/*
 * Keeps the PlayerData behind Game.instance, set in Awake, and saves its ball ids and per-id exp
 * to PlayerPrefs.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public static Game instance;
	public PlayerData playerData = new PlayerData();

	void Awake(){
		instance = this;
	}

	public void saveLocalUserData(){
		PlayerPrefs.SetInt(TopBallPreviewCtrl.GetPrefKey("first_ball_id"),playerData.firstBallId);
		PlayerPrefs.SetInt(TopBallPreviewCtrl.GetPrefKey("second_ball_id"),playerData.secondBallId);
		for (int id = 0; id < ShopScript.ballItemIds.Length; id++) {
			// Id 2 gives the key "02_ball_exp"; keys of unowned ids are deleted.
			string expKey = TopBallPreviewCtrl.GetPrefKey(id.ToString("00")+"_ball_exp");
			if(playerData.ball.ContainsKey(id))
				PlayerPrefs.SetInt(expKey,playerData.ball[id].exp);
			else
				PlayerPrefs.DeleteKey(expKey);
		}
	}
}

/*
 * Lends the player a daily "preview" ball and undoes the loan afterwards. GetBallToPreview builds
 * a random per-day schedule on its first call. It then returns either the ball currently on loan
 * or the ball scheduled for today's login count. Setting HoldingPreviewBall to true saves the
 * ball's original exp, or -1 if the player did not own it, then boosts it to exp 5 in the first
 * slot. Setting it to false restores the ball or removes it. All state lives in PlayerPrefs, under
 * keys built by GetPrefKey.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Soomla.Store;

public class TopBallPreviewCtrl : MonoBehaviour {

	static TopBallPreviewCtrl _instance;

	void Awake(){
		_instance = this;
	}

	public static string HoldingPreviewBallPrefKey = "holding_preview_ball";
	public static string HasUsePreviewBallPrefKey = "has_use_preview_ball";
	public static string HasGenRandomPreviewBallPrefKey = "has_gen_random_preview_ball";
	public static string curPreviewBallPrefKey = "current_preview_ball";
	public static string day02PreviewBall = "day_02_preview_ball";
	public static string day03PreviewBall = "day_03_preview_ball";
	public static string day04PreviewBall = "day_04_preview_ball";
	public static string day05PreviewBall = "day_05_preview_ball";
	public static string day06PreviewBall = "day_06_preview_ball";
	public static string day07PreviewBall = "day_07_preview_ball";
	/// <summary>
	/// Maps each ball id to the pref key holding that ball's exp before the loan; a stored -1 means
	/// the player did not own the ball.
	/// </summary>
	Dictionary<int,string> ballIDToBallOriginalLevel = new Dictionary<int,string>(){
		{0,"00_ball_oringinal_level"},{1,"01_ball_oringinal_level"},{2,"02_ball_oringinal_level"},{3,"03_ball_oringinal_level"},{4,"04_ball_oringinal_level"},{5,"05_ball_oringinal_level"},{6,"06_ball_oringinal_level"},{7,"07_ball_oringinal_level"},
	};
		
	/// <summary>
	/// Maps a random index to a ball id; indices 4, 5 and 6 map to balls 5, 6 and 4, so a roll of 4
	/// schedules ball 5.
	/// </summary>
	static Dictionary<int,int> indexToBallId = new Dictionary<int, int> (){ 
		{0,0},{1,1},{2,2},{3,3},{4,5},{5,6},{6,4},{7,7}
	};

	/// <summary>
	/// Holds the last value computed by GetBallToPreview.
	/// </summary>
	static int previewBallId = 0;



	public static TopBallPreviewCtrl instance{
		get{ 
			return _instance;
		}
	}

	public static bool previewBallHaveUsed{
		get{
			// A missing key reads as 0, so this is false until it is first set.
			return PlayerPrefs.GetInt (GetPrefKey(HasUsePreviewBallPrefKey)) == 1? true:false;
		}
		set{
			PlayerPrefs.SetInt (GetPrefKey(HasUsePreviewBallPrefKey),value? 1:0);
		}
	} 

	bool holdingPreviewBall = false;

	public bool HoldingPreviewBall{
		get { 
			// The value is re-read from PlayerPrefs on every get; the field only mirrors it.
			holdingPreviewBall = PlayerPrefs.GetInt(GetPrefKey(HoldingPreviewBallPrefKey)) == 1? true:false;
			return holdingPreviewBall; 
		}
		set{ 
			PlayerPrefs.SetInt(GetPrefKey(HoldingPreviewBallPrefKey),value? 1:0);
			//retain cat exp 
			if(value){

				// If an earlier loan is still recorded, it is undone first, since GetBallToPreview
				// still returns that loaned ball here.
				if(PlayerPrefs.GetInt(GetPrefKey(curPreviewBallPrefKey)) != -1){
					if(PlayerPrefs.GetInt(GetPrefKey(ballIDToBallOriginalLevel[TopBallPreviewCtrl.GetBallToPreview()])) == -1)
					{
						Game.instance.playerData.ball.Remove(TopBallPreviewCtrl.GetBallToPreview());
					}
					else{
						Debug.Log("fu gai GetBallToPreview()======"+TopBallPreviewCtrl.GetBallToPreview());
						Game.instance.playerData.ball[GetBallToPreview()].exp = StoreInventory.GetGoodUpgradeLevel(ShopScript.ballItemIds[GetBallToPreview()]);
					}


					// Clearing the current key makes later GetBallToPreview calls fall back to
					// today's scheduled ball.
					PlayerPrefs.SetInt(GetPrefKey(curPreviewBallPrefKey),-1);
				}

				Debug.Log("HoldingPreviewBall  true  GetBallToPreview():"+TopBallPreviewCtrl.GetBallToPreview());
				// Keeps the preview ball out of the second slot so both slots never hold the same
				// id.
				if(Game.instance.playerData.secondBallId == TopBallPreviewCtrl.GetBallToPreview()){
					Game.instance.playerData.secondBallId = Game.instance.playerData.firstBallId;
				}
				Game.instance.playerData.firstBallId = TopBallPreviewCtrl.GetBallToPreview() ;

				string guaranteeStoreBallKey = ballIDToBallOriginalLevel[TopBallPreviewCtrl.GetBallToPreview()];
				if(Game.instance.playerData.ball.ContainsKey(TopBallPreviewCtrl.GetBallToPreview()))
					PlayerPrefs.SetInt(GetPrefKey(guaranteeStoreBallKey),Game.instance.playerData.ball[TopBallPreviewCtrl.GetBallToPreview()].exp);
				else{
					Game.instance.playerData.ball.Add(TopBallPreviewCtrl.GetBallToPreview(),new BallData(0,0));
					PlayerPrefs.SetInt(GetPrefKey(guaranteeStoreBallKey),-1);
				}

				Debug.Log(" HoldingPreviewBall        original:"+ PlayerPrefs.GetInt(GetPrefKey(guaranteeStoreBallKey)));

				// Until this key is reset to -1, GetBallToPreview keeps returning this id even if
				// the login day changes.
				PlayerPrefs.SetInt(GetPrefKey(curPreviewBallPrefKey), TopBallPreviewCtrl.GetBallToPreview());
				Game.instance.playerData.ball[TopBallPreviewCtrl.GetBallToPreview()].exp = 5;

				Game.instance.saveLocalUserData();
				if(HomeManager.Instance)
					HomeManager.Instance.UpdateCatBallIndicators();
				HomeCatCtrl.Instance.Refresh();

				string ballItemId = ShopScript.ballItemIds [TopBallPreviewCtrl.GetBallToPreview()];
				int lastExpLevel = StoreInventory.GetGoodUpgradeLevel(ballItemId); 
				Debug.Log("HoldingPreviewBall    original    GetGoodUpgradeLevel:"+ lastExpLevel);
			}else{

				// The slot holding the preview ball gets ball 4, or 7 if the other slot already
				// holds 4; for example, a second slot of 4 makes the first slot 7.
				if(Game.instance.playerData.firstBallId == TopBallPreviewCtrl.GetBallToPreview()){
					Game.instance.playerData.firstBallId = Game.instance.playerData.secondBallId == 4? 7:4;
				}else{
					Game.instance.playerData.secondBallId = Game.instance.playerData.firstBallId == 4? 7:4;
				}


				if(PlayerPrefs.GetInt(GetPrefKey(ballIDToBallOriginalLevel[TopBallPreviewCtrl.GetBallToPreview()])) == -1)
				{
					Game.instance.playerData.ball.Remove(TopBallPreviewCtrl.GetBallToPreview());
				}
				else{
					Debug.Log("GetBallToPreview()======"+TopBallPreviewCtrl.GetBallToPreview());
					Game.instance.playerData.ball[GetBallToPreview()].exp = StoreInventory.GetGoodUpgradeLevel(ShopScript.ballItemIds[GetBallToPreview()]);
				}
				PlayerPrefs.SetInt(GetPrefKey(curPreviewBallPrefKey),-1);



				Game.instance.saveLocalUserData();
				previewBallHaveUsed = false;
				if(HomeManager.Instance)
					HomeManager.Instance.UpdateCatBallIndicators();
				HomeCatCtrl.Instance.Refresh();
			}

		}
	}

	static void GenRandomBallToPreview(){
		// The integer Range excludes its upper bound, giving indices 0 to 7.
		int randomId = Random.Range(0,8);
		PlayerPrefs.SetInt(GetPrefKey(day02PreviewBall),indexToBallId[randomId]);
		// Day 2 gets the random ball; days 3 to 7 take the first five remaining ids in order. For
		// example, ball 0 gives day03=1 through day07=5, and balls 6 and 7 go unscheduled.
		List<int> restball = new List<int> (){ 0, 1, 2, 3, 4,  5, 6, 7};
		restball.Remove (indexToBallId[randomId]);
		for (int i = 2; i <= 6; i++) {
			PlayerPrefs.SetInt (GetPrefKey(GetBallKeyByDay(i)), restball [(i-2)]);

			Debug.Log ("day ball-----------------------   GetBallKeyByDay(i):"+restball [(i - 2)]);
		}
		PlayerPrefs.SetInt(GetPrefKey(curPreviewBallPrefKey), -1);
	}

	public static int GetBallToPreview(){
		// The count defaults to 0, which GetBallKeyByDay maps to the day-2 key.
		int loginTimes = PlayerPrefs.GetInt(GetPrefKey("LoginRewardTime"),0);
		string keyData = GetBallKeyByDay(loginTimes);

		// The schedule is generated only once; the flag written next stops regeneration.
		if(!PlayerPrefs.HasKey(GetPrefKey(HasGenRandomPreviewBallPrefKey))){
			GenRandomBallToPreview();
			PlayerPrefs.SetInt(GetPrefKey(HasGenRandomPreviewBallPrefKey),1);
			previewBallId = PlayerPrefs.GetInt(GetPrefKey(keyData));
		}else
		if(PlayerPrefs.GetInt(GetPrefKey(curPreviewBallPrefKey)) != -1){
			previewBallId = PlayerPrefs.GetInt(GetPrefKey(curPreviewBallPrefKey));
		}else{
			
			
			previewBallId = PlayerPrefs.GetInt(GetPrefKey(keyData));
		}
		Debug.Log("curPreviewBallPrefKey  previewBallId===="+previewBallId);
		Debug.Log("GetBallToPreview  loginTimes:"+loginTimes+"           previewBallId===="+previewBallId);
		return  previewBallId;
	}

	/// <summary>
	/// Any day outside 1 to 6 falls back to the day-2 key.
	/// </summary>
	static string GetBallKeyByDay(int day){
		string result = day02PreviewBall;
		switch (day) {
		case 1:
			result = day02PreviewBall;
			break;
		case 2:
			result = day03PreviewBall;
			break;
		case 3:
			result = day04PreviewBall;
			break;
		case 4:
			result = day05PreviewBall;
			break;
		case 5:
			result = day06PreviewBall;
			break;
		case 6:
			result = day07PreviewBall;
			break;
		}

		return result;
	}



	/// <summary>
	/// A ballID outside 0 to 7 is not in the dictionary, so the indexer throws.
	/// </summary>
	public void UpdateCatBallOriginalLevel(int ballID,int level){
		PlayerPrefs.SetInt(GetPrefKey(ballIDToBallOriginalLevel[ballID]),level);
	}

	/// <summary>
	/// Only day 0 returns false; every other value, including negatives, returns true.
	/// </summary>
	public static bool GetCouldGetPreviewBallByLoginDay(int day){
		switch (day) {
		case 0:
			return false;
		case 1:
			return true;
		case 2:
			return true;
		case 3:
			return true;
		case 4:
			return true;
		case 5:
			return true;
		case 6:
			return true;
		default:
			return true;
		}
	}

	//使用过的预览球，重置等级
	public void GuaranteeResetPreviewBall() {
		// For each owned ball at exactly exp 5 whose stored original is lower, the exp is reset
		// from the store's upgrade level. A stored -1, or a missing key that reads as 0, also
		// counts as lower. In all other cases the stored original key is deleted.
		foreach (KeyValuePair<int,string> kv in ballIDToBallOriginalLevel) {
			if(Game.instance.playerData.ball.ContainsKey(kv.Key)){
				int storeBallKeyLevel = PlayerPrefs.GetInt(GetPrefKey(kv.Value));
				Debug.Log("               original:"+ storeBallKeyLevel);
				string ballItemId = ShopScript.ballItemIds [kv.Key];
				int lastExpLevel = StoreInventory.GetGoodUpgradeLevel(ballItemId);
				Debug.Log("GuaranteeResetPreviewBall    original    GetGoodUpgradeLevel:"+ lastExpLevel);
				if(Game.instance.playerData.ball[kv.Key].exp == 5){
					//本来没升级到5级
					if(Game.instance.playerData.ball[kv.Key].exp > storeBallKeyLevel){
						Game.instance.playerData.ball[kv.Key].exp = lastExpLevel;
						Game.instance.saveLocalUserData();
					}else{
						PlayerPrefs.DeleteKey(GetPrefKey(kv.Value));
					}
				}else
					PlayerPrefs.DeleteKey(GetPrefKey(kv.Value));
			}
		}
	}

	public static int GetPreviewBallByDay(int day){
		// Calling GetBallToPreview here triggers schedule generation if it has not happened yet.
		if(!PlayerPrefs.HasKey(GetPrefKey(day02PreviewBall))){
			GetBallToPreview();
			
		}
		switch (day) {
			case 1:
				return PlayerPrefs.GetInt(GetPrefKey(day02PreviewBall));
			case 2:
				return PlayerPrefs.GetInt(GetPrefKey(day03PreviewBall));
			case 3:
				return PlayerPrefs.GetInt(GetPrefKey(day04PreviewBall));
			case 4:
				return PlayerPrefs.GetInt(GetPrefKey(day05PreviewBall));
			case 5:
				return PlayerPrefs.GetInt(GetPrefKey(day06PreviewBall));
			case 6:
				return PlayerPrefs.GetInt(GetPrefKey(day07PreviewBall));
		default:
			return PlayerPrefs.GetInt(GetPrefKey(day02PreviewBall));
		}
	}

	/// <summary>
	/// Appending the signed-in social user id keeps each account's state separate; signed-out play
	/// uses the bare keys.
	/// </summary>
	public static string GetPrefKey(string key){
		if (Social.localUser.authenticated) {
			return key + "."+Social.localUser.id;
		} 

		return key;
	}
}

/*
 * xUnit tests of the daily preview-ball schedule, taking and giving back the preview ball,
 * restoring tried balls' levels, and per-player pref keys. xUnit creates a new class instance for
 * each test, so each test starts from the constructor's reset of the static prefs, store levels
 * and sign-in state, with a rebuilt scene.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class TopBallPreviewTests {

	TopBallPreviewCtrl preview;
	HomeManager home;
	HomeCatCtrl cat;

	/// <summary>
	/// Game is added first, so Game.instance, which the other components and the Player property
	/// read, is the new one.
	/// </summary>
	public TopBallPreviewTests(){
		PlayerPrefs.DeleteAll();
		StoreInventory.upgradeLevels.Clear();
		// While the player is signed out, GetPrefKey leaves keys unchanged, so raw keys like
		// "02_ball_exp" in the asserts match what the code writes.
		Social.localUser.authenticated = false;
		GameObject scene = new GameObject();
		scene.AddComponent<Game>();
		home = scene.AddComponent<HomeManager>();
		cat = scene.AddComponent<HomeCatCtrl>();
		preview = scene.AddComponent<TopBallPreviewCtrl>();
	}

	static PlayerData Player{
		get{ return Game.instance.playerData; }
	}

	/// <summary>
	/// Presets the generated flag, clears the current preview to -1 and puts ballId in the day-two
	/// slot; the tests that call this then expect ballId as the preview ball.
	/// </summary>
	static void SetTodayBall(int ballId){
		PlayerPrefs.SetInt(TopBallPreviewCtrl.HasGenRandomPreviewBallPrefKey,1);
		PlayerPrefs.SetInt(TopBallPreviewCtrl.curPreviewBallPrefKey,-1);
		PlayerPrefs.SetInt(TopBallPreviewCtrl.day02PreviewBall,ballId);
	}

	[Fact]
	public void DailyScheduleOffersTodaysBall(){
		// run % 6 + 1 cycles through days 1 to 6 (run 7 gives day 2), with prefs cleared each
		// time. The checks are that repeated calls agree, that they match the day's scheduled
		// ball, and that the six days give six different balls.
		for (int run = 0; run < 50; run++) {
			PlayerPrefs.DeleteAll();
			int day = run % 6 + 1;
			PlayerPrefs.SetInt("LoginRewardTime",day);
			int firstCall = TopBallPreviewCtrl.GetBallToPreview();
			Assert.Equal(firstCall,TopBallPreviewCtrl.GetBallToPreview());
			Assert.Equal(firstCall,TopBallPreviewCtrl.GetPreviewBallByDay(day));
			Assert.Equal(6,Enumerable.Range(1,6).Select(TopBallPreviewCtrl.GetPreviewBallByDay).Distinct().Count());
		}
		Assert.False(TopBallPreviewCtrl.GetCouldGetPreviewBallByLoginDay(0));
		Assert.True(TopBallPreviewCtrl.GetCouldGetPreviewBallByLoginDay(3));
	}

	[Fact]
	public void TakingPreviewBallPutsItFirstAtLevelFive(){
		SetTodayBall(2);
		preview.HoldingPreviewBall = true;
		Assert.Equal(2,Player.firstBallId);
		Assert.Equal(7,Player.secondBallId);
		Assert.Equal(5,Player.ball[2].exp);
		// -1 is recorded as the original level of ball 2, which the player did not own.
		Assert.Equal(-1,PlayerPrefs.GetInt("02_ball_oringinal_level"));
		Assert.Equal(2,PlayerPrefs.GetInt("first_ball_id"));
		Assert.Equal(5,PlayerPrefs.GetInt("02_ball_exp"));
		Assert.Equal(2,home.firstBallIndicator);
		Assert.Equal(2,cat.ballId);

		// Taking the ball again must not overwrite the recorded original level.
		preview.HoldingPreviewBall = true;
		Assert.Equal(-1,PlayerPrefs.GetInt("02_ball_oringinal_level"));
	}

	[Fact]
	public void TakingSecondBallMovesFirstBallToSecond(){
		Player.ball[7].exp = 3;
		SetTodayBall(7);
		preview.HoldingPreviewBall = true;
		Assert.Equal(7,Player.firstBallId);
		Assert.Equal(4,Player.secondBallId);
		// The recorded level is 3, the ball's exp, not its store level, which is 0 after the
		// reset.
		Assert.Equal(3,PlayerPrefs.GetInt("07_ball_oringinal_level"));
		Assert.Equal(4,home.secondBallIndicator);
	}

	[Fact]
	public void GivingBackRemovesUnownedBallAndRestoresOwnedOne(){
		SetTodayBall(2);
		preview.HoldingPreviewBall = true;
		// This flag must be cleared by the give-back.
		TopBallPreviewCtrl.previewBallHaveUsed = true;
		preview.HoldingPreviewBall = false;
		Assert.False(Player.ball.ContainsKey(2));
		Assert.False(PlayerPrefs.HasKey("02_ball_exp"));
		Assert.Equal(4,Player.firstBallId);
		Assert.Equal(7,Player.secondBallId);
		Assert.Equal(4,cat.ballId);
		Assert.False(TopBallPreviewCtrl.previewBallHaveUsed);

		// Exp 2 and store level 2 agree, so the restored value is 2 whichever source is used.
		Player.ball.Add(5,new BallData(2,0));
		StoreInventory.upgradeLevels[ShopScript.ballItemIds[5]] = 2;
		SetTodayBall(5);
		preview.HoldingPreviewBall = true;
		preview.HoldingPreviewBall = false;
		Assert.Equal(2,Player.ball[5].exp);
		Assert.Equal(2,PlayerPrefs.GetInt("05_ball_exp"));
	}

	[Fact]
	public void GuaranteeResetPreviewBallRestoresTriedBallsOnly(){
		// Both balls sit at exp 5, but their recorded original levels are 3 and 5. After the
		// reset, ball 1 returns to 3, ball 2 stays at 5, and ball 2's record is deleted.
		Player.ball.Add(1,new BallData(5,0));
		Player.ball.Add(2,new BallData(5,0));
		StoreInventory.upgradeLevels[ShopScript.ballItemIds[1]] = 3;
		preview.UpdateCatBallOriginalLevel(1,3);
		preview.UpdateCatBallOriginalLevel(2,5);
		preview.GuaranteeResetPreviewBall();
		Assert.Equal(3,Player.ball[1].exp);
		Assert.Equal(5,Player.ball[2].exp);
		Assert.False(PlayerPrefs.HasKey("02_ball_oringinal_level"));
	}

	[Fact]
	public void PrefKeysBelongToTheSignedInPlayer(){
		Assert.Equal("k",TopBallPreviewCtrl.GetPrefKey("k"));
		Social.localUser.authenticated = true;
		Social.localUser.id = "p1";
		// Once the player is signed in, keys gain "." plus the user id, and writes through
		// previewBallHaveUsed go only to the suffixed key.
		Assert.Equal("k.p1",TopBallPreviewCtrl.GetPrefKey("k"));
		TopBallPreviewCtrl.previewBallHaveUsed = true;
		Assert.Equal(1,PlayerPrefs.GetInt("has_use_preview_ball.p1"));
		Assert.False(PlayerPrefs.HasKey("has_use_preview_ball"));
	}
}

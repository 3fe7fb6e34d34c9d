/*
 * Console demo that builds the same components as the tests and stores a login day from the first
 * argument (default 1). It prints the scheduled preview ball for days 1 to 6 and today's ball. It
 * then prints player, indicator and cat state after the ball is taken and after it is given back.
 */
using System;
using UnityEngine;

class Program {

	static void Main(string[] args){
		GameObject scene = new GameObject();
		scene.AddComponent<Game>();
		HomeManager home = scene.AddComponent<HomeManager>();
		HomeCatCtrl cat = scene.AddComponent<HomeCatCtrl>();
		TopBallPreviewCtrl preview = scene.AddComponent<TopBallPreviewCtrl>();

		int day = args.Length > 0? int.Parse(args[0]):1;
		PlayerPrefs.SetInt(TopBallPreviewCtrl.GetPrefKey("LoginRewardTime"),day);
		for (int i = 1; i <= 6; i++)
			Console.WriteLine("day "+i+" preview ball: "+TopBallPreviewCtrl.GetPreviewBallByDay(i));
		int ballId = TopBallPreviewCtrl.GetBallToPreview();
		Console.WriteLine("login day "+day+": preview ball "+ballId+", could get: "+TopBallPreviewCtrl.GetCouldGetPreviewBallByLoginDay(day));

		preview.HoldingPreviewBall = true;
		PrintCat("taken",home,cat,ballId);
		preview.HoldingPreviewBall = false;
		PrintCat("given back",home,cat,ballId);
	}

	static void PrintCat(string state,HomeManager home,HomeCatCtrl cat,int ballId){
		PlayerData player = Game.instance.playerData;
		// After giving back a ball the player never owned, it shows "not owned", because that ball
		// is removed from the dictionary.
		string exp = player.ball.ContainsKey(ballId)? player.ball[ballId].exp.ToString():"not owned";
		Console.WriteLine(state+": first ball "+player.firstBallId+", second ball "+player.secondBallId+", indicators "+home.firstBallIndicator+"/"+home.secondBallIndicator+", cat holds "+cat.ballId+", ball "+ballId+" exp "+exp);
	}
}

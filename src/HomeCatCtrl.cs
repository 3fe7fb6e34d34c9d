/*
 * The cat's ballId follows the player's first ball only when Refresh is called.
 */
using UnityEngine;

public class HomeCatCtrl : MonoBehaviour {

	public static HomeCatCtrl Instance;
	public int ballId;

	void Awake(){
		Instance = this;
	}

	public void Refresh(){
		ballId = Game.instance.playerData.firstBallId;
	}
}

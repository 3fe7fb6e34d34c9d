/*
 * The indicators change only when UpdateCatBallIndicators copies the player's current first and
 * second ball ids into them.
 */
using UnityEngine;

public class HomeManager : MonoBehaviour {

	public static HomeManager Instance;
	public int firstBallIndicator;
	public int secondBallIndicator;

	void Awake(){
		Instance = this;
	}

	public void UpdateCatBallIndicators(){
		firstBallIndicator = Game.instance.playerData.firstBallId;
		secondBallIndicator = Game.instance.playerData.secondBallId;
	}
}

/*
 * Store item ids of the balls, indexed by ball id.
 */
using UnityEngine;

public class ShopScript : MonoBehaviour {

	public static string[] ballItemIds = new string[]{
		"ball_00","ball_01","ball_02","ball_03","ball_04","ball_05","ball_06","ball_07"
	};
}

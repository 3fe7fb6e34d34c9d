/*
 * A new player owns balls 4 and 7 at exp 0, with 4 first and 7 second.
 */
using System.Collections.Generic;

public class PlayerData {

	public Dictionary<int,BallData> ball = new Dictionary<int,BallData>(){
		{4,new BallData(0,0)},{7,new BallData(0,0)}
	};
	public int firstBallId = 4;
	public int secondBallId = 7;
}

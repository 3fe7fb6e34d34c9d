public class BallData {

	public int exp;
	public int star;

	public BallData(int exp,int star){
		this.exp = exp;
		this.star = star;
	}
}

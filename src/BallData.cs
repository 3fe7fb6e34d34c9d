/// <summary>
/// Holds one ball's exp, which Game saves per ball id.
/// </summary>
public class BallData {

	public int exp;

	public BallData(int exp,int star){
		this.exp = exp;
	}
}

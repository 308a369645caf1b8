/// <summary>
/// Data row holding an experience amount plus candy and meat reward counts.
/// </summary>
public class AccountDB
{
	public double EXP;
	public int CandyReward;
	public int MeatReward;
}

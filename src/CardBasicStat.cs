/// <summary>
/// A card's four base stats, from which NumValCalculator derives the game stats.
/// </summary>
public class CardBasicStat
{
	public int POW;
	public int TEC;
	public int PHY;
	public int SPD;

	public void SetData(int pow, int tec, int phy, int spd)
	{
		POW = pow;
		TEC = tec;
		PHY = phy;
		SPD = spd;
	}
}

/// <summary>
/// Colosseum rank page: MAX is the rank count of SC_ColosseumInfo / SC_ColosseumChangeRankPage (5).
/// </summary>
public enum eRANKTYPE
{
	MAX = 5
}

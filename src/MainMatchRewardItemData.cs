/// <summary>
/// Holds a reward kind and five int slots whose meaning depends on Type. Slots that are not filled
/// stay zero.
/// </summary>
public class MainMatchRewardItemData
{
	public eMAINMATCH_REWARD Type;

	public int[] Value = new int[5];
}

/// <summary>
/// The result of the spirit stone replies; 0 is success.
/// </summary>
public enum eSpiritStoneError
{
	SS_ERR_NOT_ENOUGH_CG = 1,
	SS_ERR_ENCHANT_NOT_ENOUGH_CG,
	SS_ERR_ENCHANT_NOT_ENOUGH_STONE,
	SS_ERR_OPTREFRESH_NOT_ENOUGH_VIP,
	SS_ERR_EVOLUTION_NOT_ENOUGH_CG,
}

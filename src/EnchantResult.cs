/// <summary>
/// SC_SpecialEnchant.error_code.
/// </summary>
public enum EnchantResult
{
	Success,
}

/// <summary>
/// Manager skill effect read outside the battle (like SK_Eff_IncGainExp); in a battle it does
/// nothing, so all behaviour comes from SK_Eff_Base.
/// </summary>
public class SK_Eff_GainST : SK_Eff_Base
{
	public SK_Eff_GainST()
	{
	}
}

/// <summary>
/// Table constants for a skill's effect slots. SkEffectInfo.Sk_Effect holds an eSKEFFECT value as
/// an int, and a slot holding EMPTY (eSKEFFECT.NOTHING) has no effect.
/// </summary>
public class SK_EFFECT
{
	public static class index
	{
		public const int EMPTY = (int)eSKEFFECT.NOTHING;
	}
}

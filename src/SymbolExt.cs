/// <summary>
/// Null-tolerant reads of a Symbol: a Symbol never set gives "" and hash 0.
/// </summary>
public static class SymbolExt
{
	public static string GetStrSafe(this Symbol sym)
	{
		return sym == null ? string.Empty : sym.Str;
	}

	public static int GetHashCodeSafe(this Symbol sym)
	{
		return sym == null ? 0 : sym.Hash;
	}
}

/// <summary>
/// A text id kept with its hash, which is the key of the text tables (SymbolExt.GetHashCodeSafe).
/// The hash depends on the characters only (31-based), so it is the same in every run and on every
/// machine, unlike string.GetHashCode.
/// </summary>
public class Symbol
{
	public readonly string Str;
	public readonly int Hash;

	public Symbol(string str)
	{
		Str = str;
		if (str != null) {
			foreach (char c in str) {
				Hash = unchecked(Hash * 31 + c);
			}
		}
	}
}

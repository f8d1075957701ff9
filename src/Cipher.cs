using System;

/// <summary>
/// The tables' own encryption hides the game's data, so it is not written: the shipped tables are
/// plain (Util.IsEncAsset says so), DecrpytAssetSelf is never reached, and EncrpytAsset leaves what
/// DBManager.WriteBinary writes as it is.
/// </summary>
public static partial class Cipher
{
	public static void DecrpytAssetSelf(ref byte[] bytes)
	{
		throw new NotSupportedException("encrypted tables are not supported");
	}

	public static byte[] EncrpytAsset(byte[] bytes)
	{
		return bytes;
	}
}

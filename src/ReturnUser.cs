using System.IO;

/// <summary>
/// Daily reward row for a returning user: the Dailyevent layout, read as a ReturnUser.
/// </summary>
public class ReturnUser : Dailyevent
{
	public static new ReturnUser Read(BinaryReader br)
	{
		return new ReturnUser
		{
			Index = br.ReadInt32(),
			Content = (eMissionRewardType)br.ReadInt32(),
			Value = br.ReadInt32(),
		};
	}
}

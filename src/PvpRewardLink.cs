using System.IO;

/// <summary>
/// PvP league row (one per league, in order): the score it needs and its rewards.
/// </summary>
public class PvpRewardLink : IData<int>
{
	public int Pr_id { get; set; }
	public int Pr_require { get; set; }
	public int Pr_Base_Score { get; set; }
	public int Pr_Arena_Gold { get; set; }
	public int Pr_Promote_Cry { get; set; }
	public int Pr_Promote_Vip { get; set; }
	public string Pr_Reward_GP_Text { get; set; }
	public string Pr_Reward_Gold_Text { get; set; }
	public string Pr_Reward_Item_Text { get; set; }

	public int Key { get { return Pr_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Pr_id);
		bw.Write(Pr_require);
		bw.Write(Pr_Base_Score);
		bw.Write(Pr_Arena_Gold);
		bw.Write(Pr_Promote_Cry);
		bw.Write(Pr_Promote_Vip);
		bw.Write(Pr_Reward_GP_Text);
		bw.Write(Pr_Reward_Gold_Text);
		bw.Write(Pr_Reward_Item_Text);
	}

	public static PvpRewardLink Read(BinaryReader br)
	{
		return new PvpRewardLink
		{
			Pr_id = br.ReadInt32(),
			Pr_require = br.ReadInt32(),
			Pr_Base_Score = br.ReadInt32(),
			Pr_Arena_Gold = br.ReadInt32(),
			Pr_Promote_Cry = br.ReadInt32(),
			Pr_Promote_Vip = br.ReadInt32(),
			Pr_Reward_GP_Text = br.ReadString(),
			Pr_Reward_Gold_Text = br.ReadString(),
			Pr_Reward_Item_Text = br.ReadString(),
		};
	}
}

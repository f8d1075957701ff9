/// <summary>
/// One entry of MissionRewardManager.MissionIdList: a cleared chain or sponsor mission (MissionId
/// with the step MissionIndex), an evolution notice (Evolution 1), a character chain step with its
/// mission info, or the whole character chain completed.
/// </summary>
public class AchievementClear
{
	public int MissionId;
	public int MissionIndex;
	public int Evolution;
	public CnMissionInfo CharChainMissionInfo;
	public bool bCharChainFullCompleted;
}

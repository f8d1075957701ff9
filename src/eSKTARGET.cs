/// <summary>
/// Skill targets are numbered implicitly from NOTHING at zero up to SK_Tar_EnemyDetailPos at
/// seventeen, so MAX, eighteen, counts every entry including NOTHING.
/// </summary>
public enum eSKTARGET
{
	NOTHING,
	SK_Tar_Me,
	SK_Tar_MyTeam,
	SK_Tar_YourTeam,
	SK_Tar_OurOne,
	SK_Tar_YourOne,
	SK_Tar_Owner,
	SK_Tar_Enemy,
	SK_Tar_EnemyTarget,
	SK_Tar_OwnerTarget,
	SK_Tar_TargetList,
	SK_Tar_AliveMyTeam,
	SK_Tar_AliveYourTeam,
	SK_Tar_AliveAllMyTeam,
	SK_Tar_AliveAllYourTeam,
	SK_Tar_All,
	SK_Tar_ActiveLongPass,
	SK_Tar_EnemyDetailPos,
	MAX
}

/// <summary>
/// Battle log entry kinds numbered consecutively, from LOG_Critical at 0 to LOG_SkillItem at 7.
/// </summary>
public enum eBATTLELOG : int
{
    LOG_Critical = 0,
    LOG_Counter,
    LOG_ElementBonus,
    LOG_ShootChance,
    LOG_GKDown,
    LOG_SkillPassive,
    LOG_SkillActive,
    LOG_SkillItem,
}

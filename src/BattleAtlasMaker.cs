/// <summary>
/// Type of Loading.m_BattleAtlasMaker, a field the loading screen declares and never fills or
/// reads.
/// </summary>
public class BattleAtlasMaker
{
}

/*
 * Holds the list of team formations and the current team index. The index is kept in a static
 * field, so every instance and the static getter share one value, starting at 1.
 */
using System.Collections.Generic;

public class TeamFormations : IDataList<TeamFormation, sbyte>
{
    public List<TeamFormation> DataList { get; set; }

    private static sbyte m_CurTeamIdx = 1;

    public sbyte CurTeamIdx
    {
        get
        {
            return m_CurTeamIdx;
        }

        set
        {
            m_CurTeamIdx = value;
        }
    }

    public static sbyte CurTeamIdxStatic
    {
        get
        {
            return m_CurTeamIdx;
        }
    }
}

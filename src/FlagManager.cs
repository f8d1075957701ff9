/*
 * Keeps one shared map from string flag ids to string values, plus typed helpers that read a few
 * specific flags. Values are stored as text and parsed to int only when read. A missing id reads
 * as null from GetFlag and as the given default from GetIntFlagVal.
 */
using System.Collections.Generic;

public class FlagManager : Singleton<FlagManager>
{
    private Dictionary<string, string> m_FlagValues = new Dictionary<string, string>();

    private FlagManager()
    {
    }

    public void SetFlag(string id, string val)
    {
        m_FlagValues[id] = val;
    }

    public bool RemoveFlag(string id)
    {
        return m_FlagValues.Remove(id);
    }

    public void Clear()
    {
        m_FlagValues.Clear();
    }

    public string GetFlag(string id)
    {
        string val = null;
        return m_FlagValues.TryGetValue(id, out val) ? val : null;
    }

    public bool IsExistFlag(string id)
    {
        return m_FlagValues.ContainsKey(id);
    }

    public int GetIntFlagVal(string id, int defaultVal = 0)
    {
        string val = null;
        // int.Parse throws if the stored text is not an integer; only an absent id falls back to
        // defaultVal.
        return m_FlagValues.TryGetValue(id, out val) ? int.Parse(val) : defaultVal;
    }

    public bool IsAppearPowerfulEnemy
    {
        get { return IsExistFlag("_AS_OPEN"); }
    }

    public int PowerfulEnemyMatchID
    {
        get { return GetIntFlagVal("_AS_OPEN"); }
    }

    public void ClearPowerfulEnemy()
    {
        // Removes all three flags behind the properties below in one call.
        RemoveFlag("_AS_OPEN");
        RemoveFlag("_HERO_OPEN");
        RemoveFlag("_RaidLevel");
    }

    public bool IsEntryHero
    {
        get { return IsExistFlag("_HERO_OPEN"); }
    }

    public int RaidLevel
    {
        get { return GetIntFlagVal("_RaidLevel"); }
    }
}

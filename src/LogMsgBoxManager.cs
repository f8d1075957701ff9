/// <summary>
/// Singleton whose AddLog writes the given string to Unity's debug log.
/// </summary>
public class LogMsgBoxManager : Singleton<LogMsgBoxManager>
{
    private LogMsgBoxManager()
    {
    }

    public void AddLog(string logStr, bool bClearPrevLogs = false)
    {
        UnityEngine.Debug.Log(logStr);
    }
}

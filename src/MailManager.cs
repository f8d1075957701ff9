/*
 * Holds the player's mail in memory and tells listeners when the count of unread mail changes.
 * Server list nodes become MailData objects, which AddMail stores both in a dictionary keyed by
 * handle and in a list sorted newest first. UpdateMail and RemoveMail keep both collections
 * matched. Each assignment to NewMailCount, including the recount at the end of AddMail, calls
 * UpdateData on every registered MailUpdater.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailData : IData<long> {

    public MailData() { }
    public MailData(BasicMailListNode info) { FromServerData(info); }

    #region Properties

    public long Handle { get; set; }
    public string Subject { get; set; }
    public string Nickname { get; set; }
	public bool IsCash { get; set; }
    public eRewardType RewardType { get; set; }
    public int RewardCardID { get; set; }
    public ushort RewardCardLv { get; set; }
    public int RewardCount { get; set; }
    public eMailSealState SealState { get; set; }
    public System.DateTime Date { get; set; }
    public string DateStr
    {
        get { return Date.ToString("yyyy-MM-dd HH:mm:ss"); }
        set { Date = System.DateTime.Parse(value); }
    }
    public System.DateTime? ExpireTime { get; set; }
    
    #endregion
    #region IData
    
    /// <summary>
    /// The mail handle is the key that MailManager's dictionary uses.
    /// </summary>
    public long Key { get { return Handle; } }
    #endregion


    public void FromServerData(BasicMailListNode info)
    {
        Handle = info.handle;
		Subject = Util.GetStringTrimNull(info.subject);
		Subject = Util.StringTrim(Subject, '\n');
        Nickname = Util.GetStringTrimNull(info.nickname);
        // The server marks a cash mail with u_ryo equal to 1; any other value counts as not cash.
        IsCash = info.u_ryo == 1;
        RewardType = (eRewardType)info.type;
        // The generic server params are mapped to fields: param1 is the count (also the buff id
        // for BUFF), param2 the card or item id, and param3 the level.
        RewardCount = info.param1;
        RewardCardID = info.param2;
        RewardCardLv = (ushort)info.param3;
        SealState = (eMailSealState)info.seal;        
        DateStr = Util.GetStringTrimNull(info.date);
        // A remain_second of -1 means no expiry. Any other value is added to the local clock at
        // conversion time, so 3600 expires one hour after this call.
        if (info.remain_second == -1)
        {
            ExpireTime = null;
        }
        else
        {
            ExpireTime = System.DateTime.Now.AddSeconds(info.remain_second);
        }
    }
}

public class MailDatas : IDataList<MailData, long>
{
    public List<MailData> DataList { get; set; }
}


public class MailManager : Singleton<MailManager>
{

    #region Properties
    Dictionary<long, MailData> m_MailDic = new Dictionary<long, MailData>();
    public Dictionary<long, MailData> MailDic { get { return m_MailDic; } }

    List<MailData> m_MailList = new List<MailData>();
    public List<MailData> MailList { get { return m_MailList; } }

    int m_NewMailCount;
    /// <summary>
    /// Assigning this notifies all registered updaters, even when the value stays the same.
    /// </summary>
    public int NewMailCount { get { return m_NewMailCount; } set { m_NewMailCount = value; UpdateUpdater(); } }
    #endregion

    #region Updaters
    private HashSet<MailUpdater> m_Updaters = new HashSet<MailUpdater>();

    /// <summary>
    /// The HashSet ignores duplicates, so registering the same updater twice still calls it once.
    /// </summary>
    public void RegisterUpdater(MailUpdater updater)
    {
        if (m_Updaters.Contains(updater) == false)
        {
            m_Updaters.Add(updater);
        }
    }
    public void DeregisterUpdater(MailUpdater updater)
    {
        if (m_Updaters.Contains(updater))
        {
            m_Updaters.Remove(updater);
        }
    }
    void UpdateUpdater()
    {
        foreach (MailUpdater updater in m_Updaters)
        {
            updater.UpdateData();
        }
    }

    #endregion

    #region Methods


    private MailManager()
    { }

    public void RemoveMail(long handle)
    {
        m_MailDic.Remove(handle);
        // Only the first list entry with this handle is removed, which matches the dictionary
        // holding one entry per handle.
        for (int i = 0; i < m_MailList.Count; i++)
        {
            if (m_MailList[i].Handle == handle)
            {
                m_MailList.RemoveAt(i);
                break;
            }
        }
    }

    public void UpdateMail(BasicMailUpdate info)
    {
        // A DELETE seal removes the mail. Any other seal updates the stored state, and an unknown
        // handle is ignored.
        if (info.seal == (int)eMailSealState.DELETE)
        {
            RemoveMail(info.handle);
        }
        else
        {
            MailData data = null;
            m_MailDic.TryGetValue(info.handle, out data);
            if (data != null)
            {
                data.SealState = (eMailSealState)info.seal;
            }
        }
    }

    /// <summary>
    /// With bInit the stored mail is replaced; without it the new batch is added to the end.
    /// </summary>
    public void AddMail(List<MailData> mails, bool bInit = true)
    {
        if (bInit)
        {
            m_MailDic.Clear();
            m_MailList.Clear();
        }
        // Sorts the passed list in place, newest Date first. When appending, only the new batch is
        // sorted and the existing entries are not merged in order.
        mails.Sort((MailData x, MailData y) => { return y.Date.CompareTo(x.Date); });
        foreach (MailData mail in mails)
        {
            // Dictionary.Add throws if a handle is already stored, so appending a mail that is
            // already held fails here.
            m_MailDic.Add(mail.Key, mail);
        }
        if (m_MailList.Count == 0)
        {
            // When the list is empty the caller's list object itself becomes the stored list, so
            // the caller and MailManager then share it.
            m_MailList = mails;
        }
        else
        {
            m_MailList.AddRange(mails);
        }

        RefreshNewMailCount();
    }

    public void RefreshNewMailCount()
    {
        int count = 0;
        foreach (MailData md in m_MailList)
        {
            if (md.SealState == eMailSealState.NEW)
            {
                count++;
            }
        }
        NewMailCount = count;
    }
    #endregion


}

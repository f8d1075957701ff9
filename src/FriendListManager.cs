/*
 * Holds the server's friend and recommended lists and the count of pending friend requests.
 * ReqFriendList sends a request and stores one callback; OnResponse stores the reply in one of the
 * lists and calls that callback once. Every change to FriendReqCnt calls UpdateData on each
 * registered FriendUpdater. The friend count comes from SetFriendCnt when one was given and is
 * otherwise counted from the list.
 */
using System;
using System.Collections.Generic;

public class FriendListManager : Singleton<FriendListManager>
{
    /// <summary>
    /// Null means no count has come from the server, so GetFriendCnt counts ALREADY_FRIEND entries
    /// instead. Replacing or clearing the friend list sets it back to null.
    /// </summary>
    private int? m_FriendCnt;
    List<FriendInfo> m_FriendList = new List<FriendInfo>();
    List<FriendInfo> m_RecommendFriendList = new List<FriendInfo>();
    int m_FriendReqCnt;

    /// <summary>
    /// Only one callback is held; a second ReqFriendList before the reply replaces the first.
    /// </summary>
    private Action m_OnResponseFunc;

    // UI 업데이트 목적.
    private readonly HashSet<FriendUpdater> m_Updaters = new HashSet<FriendUpdater>();

    private FriendListManager()
    { }

    public List<FriendInfo> FriendList
    {
        get { return m_FriendList; }
        private set
        {
            m_FriendList = value;
            m_FriendCnt = null;
        }
    }

    public List<FriendInfo> RecommendFriendList
    {
        get { return m_RecommendFriendList; }
        private set { m_RecommendFriendList = value; }
    }

    public int FriendReqCnt
    {
        get { return m_FriendReqCnt; }
        set
        {
            m_FriendReqCnt = value;
            // Runs even when the value has not changed.
            UpdateUpdater();
        }
    }

    /// <summary>
    /// 가장 최근에 플레이했던 친구
    /// </summary>
    public FriendInfo LastPlayedPartner { get; set; }

    public int JoinCount { get; set; }
    public int JoinFP { get; set; }

    #region UI 업데이트

    public void RegisterUpdater(FriendUpdater updater)
    {
        if (m_Updaters.Contains(updater) == false)
        {
            m_Updaters.Add(updater);
        }
    }

    public void DeregisterUpdater(FriendUpdater updater)
    {
        if (m_Updaters.Contains(updater))
        {
            m_Updaters.Remove(updater);
        }
    }

    private void UpdateUpdater()
    {
        foreach (var updater in m_Updaters)
        {
            updater.UpdateData();
        }
    }

    #endregion

    #region 친구 리스트 정보 주기 및 요청

    public void Clear(bool bOnlyRecommendList = false)
    {
        m_RecommendFriendList.Clear();
        if (bOnlyRecommendList == false)
        {
            m_FriendList.Clear();
            m_FriendCnt = null;
        }
    }

    public void ReqFriendList(bool isIncludeRecommendList, Action onResponseFunc, bool isColosseumExt = false)
    {
        m_OnResponseFunc = onResponseFunc;

        object sendMsg = null;
        if (isIncludeRecommendList == true)
        {
            sendMsg = new CS_FriendAndRecommend { type = (byte)(isColosseumExt ? 1 : 0) };
        }
        else
        {
            sendMsg = new CS_Friend();
            m_FriendList.Clear();   // 현재 친구 목록을 비워놓고, 서버의 수신을 받는다.
        }

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg, false);
    }

    public void OnResponse(List<FriendInfo> friendList, bool isIncludeRecommendList)
    {
        if (isIncludeRecommendList)
        {
            // The reply replaces the whole list rather than merging into it; this path leaves
            // FriendList and the request count unchanged.
            RecommendFriendList = friendList;
        }
        else
        {
            FriendList = friendList;
            // A list with two REQUEST and three ALREADY_FRIEND entries sets FriendReqCnt to 2 and
            // refreshes the updaters.
            RefreshFriendReqCnt();
        }

        if (m_OnResponseFunc != null)
        {
            m_OnResponseFunc.Invoke();
            // Cleared after the call, so a later reply with no new request calls nothing.
            m_OnResponseFunc = null;
        }
    }

    void RefreshFriendReqCnt()
    {
        int tempCnt = 0;

        foreach (FriendInfo info in FriendList)
        {
            if (info.State == FriendInfo.FriendState.REQUEST)
            {
                ++tempCnt;
            }
        }

        FriendReqCnt = tempCnt;
    }

    #endregion

    /// <summary>
    /// 지레짐작 방지 불가. 반드시 서버에 갱신된 값이 있을 때만 사용하세요.
    /// </summary>
    public int GetFriendCnt()
    {
        if (m_FriendCnt.HasValue)
            return m_FriendCnt.Value;

        int cnt = 0;
        foreach (FriendInfo info in FriendList)
        {
            if (info.State == FriendInfo.FriendState.ALREADY_FRIEND)
            {
                ++cnt;
            }
        }

        return cnt;
    }

    public void SetFriendCnt(int cnt)
    {
        m_FriendCnt = cnt;
    }

    public bool IsMaxFriendCnt
    {
        // True once the count reaches or passes the player's MaxFriend. Uses the server count when
        // SetFriendCnt has set one.
        get { return SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxFriend <= GetFriendCnt(); }
    }
}

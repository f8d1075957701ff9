/*
 * Builds the friend and profile sub-scene table only while it is still null, keeping any table
 * made earlier, then makes this object the shared SubSceneManager instance.
 */
using UnityEngine;
using System.Collections.Generic;

// 씬 밖에서 불러지는 씬 매니저
public class BattleSubSceneManager : SubSceneManager
{
    override protected void Awake()
    {
        if (m_SubSceneDataDic == null)
        {
            m_SubSceneDataDic = new Dictionary<eSUBSCENE, SubSceneData>();
            m_SubSceneDataDic.Add(eSUBSCENE.FRIEND, new SubSceneData(eSUBSCENE.FRIEND, "friend", typeof(SubScene_Friend), false));
            m_SubSceneDataDic.Add(eSUBSCENE.PROFILE, new SubSceneData(eSUBSCENE.PROFILE, "profile", typeof(SubScene_Profile), false));
        }
        SubSceneManager.Instance = this;
    }
}

/*
 * Holds a queue of message names, each with an optional value, in one shared instance and delivers
 * them later with Unity's SendMessage to a chosen object. PopAllMsg sends every entry in insertion
 * order and then empties the list. PopMsg sends and removes only the oldest entry. A receiver
 * without a matching method is skipped quietly, and the entry is still removed.
 */
using UnityEngine;
using System.Collections.Generic;
public class MsgOverScenesManager : Singleton<MsgOverScenesManager>
{
    private class MsgInfo
    {
        public string msg {
            get;
            set;
        }
    
        public object val {
            get;
            set;
        }
    
        public MsgInfo(string _msg, object _val)
        {
            msg = _msg;
            val = _val;
        }
    }



    private MsgOverScenesManager()
    {
    }

    private List<MsgInfo> m_MsgList = new List<MsgInfo>();

    public void PutMsg(string msg, object val = null)
    {
        m_MsgList.Add(new MsgInfo(msg, val));
    }

    public bool HasMsg(string msg)
    {
        foreach (MsgInfo info in m_MsgList)
        {
            // Matches on the exact name; the value is ignored.
            if (info.msg == msg)
            {
                return true;
            }
        }
        return false;
    }

    public void PopAllMsg(GameObject receiverObj)
    {
        foreach (MsgInfo info in m_MsgList)
        {
            receiverObj.SendMessage(info.msg, info.val, SendMessageOptions.DontRequireReceiver);
        }
        m_MsgList.Clear();
    }

    public void PopMsg(GameObject receiverObj)
    {
        if (m_MsgList.Count > 0)
        {
            receiverObj.SendMessage(m_MsgList[0].msg, m_MsgList[0].val, SendMessageOptions.DontRequireReceiver);
            m_MsgList.RemoveAt(0);
        }
    }
}

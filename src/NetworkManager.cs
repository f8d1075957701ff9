/*
 * Holds state for the singleton network manager: a constant of 60, a nullable next-time stamp,
 * guest and binding fields, and three static callbacks.
 */
using System;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;

public partial class NetworkManager : SingletonBehaviour<NetworkManager>
{
    private const int c_nReqMainPageMsgsCoolTm = 60;

    /// <summary>
    /// Starts as null, so no time is set until code assigns one.
    /// </summary>
    private DateTime? m_NextTmReqMainPageMsgs = null;

    private string guestUid;
    private JSONObject m_jsonBind;
    private bool saveUseGuest;

    private static Action s_CallbackA;
    private static Action s_CallbackB;
    private static Action s_CallbackC;
}

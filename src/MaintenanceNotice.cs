/*
 * Maintenance screen that shows the time left until OptionManager's end time and lets the player
 * open a community page, quitting the app afterwards. When opened it anchors itself, sets the
 * button groups and starts a countdown coroutine. Once the end time has passed, the countdown is
 * hidden and a quit message box opens.
 */
using UnityEngine;
using System;
using System.Collections;

public class MaintenanceNotice : MonoBehaviour 
{
    const string c_CommunityURL1 = "http://community-board.example/game";
    const string c_CommunityURL2 = "http://forum-board.example/bbs/list.php?bcode=game";

    public GameObject krBtns;
    public GameObject globalBtns;
    public GameObject jpBtns;

    public UILabel remainTime;
    public GameObject remainTimeObj;
	
	public void OpenMaintenanceNotice()
	{
        UIUtil.AttachNGUIAnchor(this.transform, 150f);
		gameObject.SetActive(true);
		// The three calls below run last, so the final state has only jpBtns active.
		krBtns.SetActive(Singleton<OptionManager>.Instance.KnownLanguage == eLanguage.ko);
        globalBtns.SetActive(Singleton<OptionManager>.Instance.KnownLanguage != eLanguage.ko);
        jpBtns.SetActive(false);
        
        krBtns.SetActive(false);
        globalBtns.SetActive(false);
        jpBtns.SetActive(true);

        if(Singleton<OptionManager>.Instance.MaintenanceEndTime > DateTime.Now)
        {
            StartCoroutine(UpdateMaintenanceEndTime());
        }
        else
        {
            remainTimeObj.SetActive(false);
            AppBackButtonManager.Instance.OpenQuitMsgBox("ui_server_complete_title", "ui_server_complete");
        }
	}

    IEnumerator UpdateMaintenanceEndTime()
    {
        while(true)
        {
            TimeSpan rt = Singleton<OptionManager>.Instance.MaintenanceEndTime - DateTime.Now;

            if (rt.TotalSeconds < 0)
            {
                remainTimeObj.SetActive(false);
                AppBackButtonManager.Instance.OpenQuitMsgBox("ui_server_complete_title", "ui_server_complete");
                yield break;
            }

            // The Hours component is shown, not total hours, so a wait of 26 h 5 min displays as
            // 02:05:00.
            remainTime.text = string.Format("{0:d2}:{1:d2}:{2:d2}", rt.Hours, rt.Minutes, rt.Seconds);

            // The countdown refreshes once per fixed step rather than once per second.
            yield return new WaitForFixedUpdate();
        }
    }

    void OnClickCommunity1()
    {
        Application.OpenURL(c_CommunityURL1);
        // The app quits right after handing the page to the system.
        Application.Quit();
    }

    void OnClickCommunity2()
    {
        Application.OpenURL(c_CommunityURL2);
        Application.Quit();
    }

    void OnClickCommunity3()
    {
        string url = "http://cafe.example/game";
        if (Singleton<OptionManager>.Instance.KnownLanguage != eLanguage.ko)
        {
            if (Singleton<OptionManager>.Instance.KnownLanguage == eLanguage.zh_TW)
            {
                url = "https://social.example/page-tw";
            }
            else
            {
                url = "https://social.example/page-global";
            }
        }
        
        // This final assignment decides the page that is opened, whichever language branch ran
        // above.
        url = "https://social.example/page-jp";
        
        Application.OpenURL(url);
        Application.Quit();
    }
}

/*
 * Reports a league change when PvP is entered. It shows a reward popup when a promotion reward
 * arrived. Otherwise it shows a promotion or demotion notice when the league differs from the one
 * saved last time. The current league is saved in both cases, so each change is reported once.
 * Closing clears the promote reward flag and message in PVPLeagueManager and destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip.Compression;

public class PVPPromoteRewardPopup : MonoBehaviour 
{
    public BaseRewardBehaviour CryReward;
    public BaseRewardBehaviour VStoneReward;
    public UILabel LabelDesc;
    public UISprite SprLeague;

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        if (Singleton<CPVPPopListManager>.Instance.IsHaveObject(this))
            Singleton<CPVPPopListManager>.Instance.Remove(this);

        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void PVPPopListCall()
    {
        var promote_reward = Singleton<PVPLeagueManager>.Instance.PromoteRewardMsg;
        var nowLeague = (int)Singleton<PVPLeagueManager>.Instance.PVPLeague;

        //보상아니면 한번만 팝업 출력
        if (promote_reward == null || (promote_reward.earn_chawonsuk == 0 && promote_reward.earn_crystal == 0))
        {
            // A higher league index than the saved one counts as a promotion, and a lower one as a
            // demotion. The notice's close callback runs CloseBtnClick. With no change nothing is
            // shown and the popup stays inactive.
            if (Singleton<PVPLeagueManager>.Instance.PrevEnterLeague != nowLeague)
            {
                if (nowLeague > Singleton<PVPLeagueManager>.Instance.PrevEnterLeague)
                {
                    var desc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_promotion"), 
                                             Singleton<PVPManager>.Instance.GetLeagueNameByLeague(Singleton<PVPLeagueManager>.Instance.PrevEnterLeague), 
                                             Singleton<PVPManager>.Instance.GetLeagueNameByLeague(nowLeague));
                    MsgBoxManager.Instance.MsgBoxNotice.OpenByFullStrDesc(this.CloseBtnClick, "ui_pvp_promotion_title", desc);
                }
                else
                {
                    var desc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_demotion"),
                                             Singleton<PVPManager>.Instance.GetLeagueNameByLeague(Singleton<PVPLeagueManager>.Instance.PrevEnterLeague),
                                             Singleton<PVPManager>.Instance.GetLeagueNameByLeague(nowLeague));
                    MsgBoxManager.Instance.MsgBoxNotice.OpenByFullStrDesc(this.CloseBtnClick, "ui_pvp_demotion_title", desc);
                }
                   
                
            }
            // Saved in this path too, so the next call compares against this league.
            Singleton<PVPLeagueManager>.Instance.SaveLeague(nowLeague);
            return;
        }

        this.gameObject.SetActive(true);

        LabelDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_promotion_reward0"), Singleton<PVPManager>.Instance.GetLeagueNameByLeague(nowLeague));
        // Both amounts go to their reward displays as received, zero included.
        CryReward.SetData(promote_reward.earn_crystal);
        VStoneReward.SetData(promote_reward.earn_chawonsuk);

        SprLeague.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName((ePVPLEAGUE)nowLeague);

        Singleton<PVPLeagueManager>.Instance.SaveLeague(nowLeague);
    }

    void CloseBtnClick()
    {
        // Clears both PVPLeagueManager promote fields. Removal from back button handling is
        // skipped while CPVPPopListManager still holds the popup.
        this.gameObject.SetActive(false);
        Singleton<PVPLeagueManager>.Instance.PromoteReward = false;
        Singleton<PVPLeagueManager>.Instance.PromoteRewardMsg = null;
        if(!Singleton<CPVPPopListManager>.Instance.IsHaveObject(this))
            AppBackButtonManager.Instance.RemoveObject(this);

        GameObject.Destroy(this.gameObject);
    }

    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
}

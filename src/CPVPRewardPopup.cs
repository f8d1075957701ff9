/*
 * Shows the result popup after a PvP league completes and lets the player pick a reward.
 * PVPPopListCall fills the league, stage and point labels from PVPLeagueManager.LeagueCompleteMsg,
 * then writes the not-saved sentinel to four saved completion values in PlayerPrefs. It then opens
 * the reward selector and toggles the win effect. The selector's callback shows the result panel
 * for the chosen reward and, for gold, the gold buff state. While shown, the popup sets the back
 * button manager to waiting and ignores the back button. The reward and reset buttons release it
 * and close the popup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip.Compression;

public class CPVPRewardPopup : MonoBehaviour
{
    /// <summary>
    /// Sentinel for a value that was not saved. An earn field equal to it hides its label, and
    /// PVPPopListCall writes it into the saved completion keys.
    /// </summary>
    const int c_NotSaveLeagueComplete = -999;

    public Transform      ParentGetPoint;        //획득 승점
    public Transform      ParentTotalPoint;      //총 승점
    public Transform      ParentWinEffect;       //승리 연출

    public UISprite       SprIcon;
    public UILabel        LabelLeague;           //리그명
    public UILabel        LabelStage;            //스테이지명

    public PVPLeagueRewardSelect RewardSelect;
    public List<GameObject>      PVPRewardResults;
    public MainBuffItem GoldBuffItem;
    public GameObject GoldBuffOffItemObj;
    private void OnEnable()
    {       
        AppBackButtonManager.Instance.AddObject(this);
        // Waiting is cleared by the reward and reset buttons, but only when CPVPPopListManager
        // does not hold the popup.
        AppBackButtonManager.Instance.Waiting = true;
    }

    private void OnDisable()
    {
        // Leaves the pop list if the popup is still in it, however it was disabled.
        if (Singleton<CPVPPopListManager>.Instance.IsHaveObject(this))
            Singleton<CPVPPopListManager>.Instance.Remove(this);

        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void PVPPopListCall()
    {
        this.gameObject.SetActive(true);

        // Reward-only mode may lack earn values. A sentinel earn_score means PVPScore is used as
        // is. Otherwise the earned points are subtracted to get the score the league was played
        // at, so PVPScore 1200 with earn_score 50 gives 1150 for the league name and icon.
        if (Singleton<PVPLeagueManager>.Instance.IsLeagueRewardOnly)
        {
            var score = Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_score == c_NotSaveLeagueComplete ? Singleton<PVPManager>.Instance.PVPScore : Singleton<PVPManager>.Instance.PVPScore - Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_score;
            LabelLeague.text = Singleton<PVPManager>.Instance.GetLeagueName(score);
            LabelStage.text = Singleton<PVPManager>.Instance.GetStageName(Singleton<PVPLeagueManager>.Instance.NowStage);
            SprIcon.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName(Singleton<PVPManager>.Instance.GetLeague(score));

            // Each point row hides when its value is the sentinel and otherwise shows the raw
            // number.
            if (Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_match_score == c_NotSaveLeagueComplete)
                ParentTotalPoint.gameObject.SetActive(false);
            else
            {
                ParentTotalPoint.gameObject.SetActive(true);
                ParentTotalPoint.Find("LabelPoint").GetComponent<UILabel>().text = Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_match_score.ToString();
            }

            if (Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_score == c_NotSaveLeagueComplete)
                ParentGetPoint.gameObject.SetActive(false);
            else
            {
                ParentGetPoint.gameObject.SetActive(true);
                ParentGetPoint.Find("LabelPoint").GetComponent<UILabel>().text = Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_score.ToString();
            }
        }
        else
        {
            // The normal path always subtracts earn_score and shows both point rows.
            var score = Singleton<PVPManager>.Instance.PVPScore - Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_score;
            LabelLeague.text = Singleton<PVPManager>.Instance.GetLeagueName(score);
            LabelStage.text = Singleton<PVPManager>.Instance.GetStageName(Singleton<PVPLeagueManager>.Instance.NowStage);
            SprIcon.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName(Singleton<PVPManager>.Instance.GetLeague(score));

            ParentTotalPoint.gameObject.SetActive(true);
            ParentTotalPoint.Find("LabelPoint").GetComponent<UILabel>().text = Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_match_score.ToString();

            ParentGetPoint.gameObject.SetActive(true);
            ParentGetPoint.Find("LabelPoint").GetComponent<UILabel>().text = Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_score.ToString();
        }
        
        // Writes the -999 sentinel to the four saved completion values once they have been shown.
        // The keys match the c_strSaveLeagueComplete constants in PVPLeagueManager and pass
        // through OptionManager's key mapping.
        PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SaveLeagueCompleteEC"), c_NotSaveLeagueComplete);
        PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SaveLeagueCompleteFL"), c_NotSaveLeagueComplete);
        PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SaveLeagueCompletePS"), c_NotSaveLeagueComplete);
        PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SaveLeagueCompleteEMC"), c_NotSaveLeagueComplete);

        RewardSelect.SetPVPReward(Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg);
        // The selector reports the player's choice back through OnSelectPvpLeagueReward.
        RewardSelect.Open(OnSelectPvpLeagueReward);

        ShowWinEffect();
    }

    void OnSelectPvpLeagueReward(byte type, int amount, int plusType)
    {
        // Only the result at index type is shown. type must be below PVPRewardResults.Count,
        // because an index with no match leaves result null.
        GameObject result = null;
        for (int i = 0; i < PVPRewardResults.Count; i++)
        {
            PVPRewardResults[i].SetActive(type == i);
            if (type == i)
                result = PVPRewardResults[i];
        }
        
        var parent = result.transform;

        parent.gameObject.SetActive(true);

        switch (type)
        { 
            case 0: //GP
                UILabel gp = parent.Find("LabelGPText").GetComponent<UILabel>();
                // The GP and gold texts are DB format strings that take the amount as their
                // argument.
                gp.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_gp"), amount);
                break;

            case 1: //Gold
                UILabel gold = parent.Find("LabelText").GetComponent<UILabel>();
                gold.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_gold"), amount);
                // Gold also shows the gold buff row, which depends on plusType.
                LoadBuff((int)eBuffType.GOLDB, GoldBuffItem, plusType);
                break;

            case 2: //SpiritStone
                // The stone reward builds a SpiritStone with amount as its second argument and
                // hands it to the display.
                SpiritStone stone = new SpiritStone(0, amount);
                parent.Find("Stone0").Find("SpiritStone").GetComponent<SpiritStoneBehaviour>().StoneInfo = stone;
                break;
        }
        // Clearing reward-only mode after a choice makes the next popup take the normal path.
        Singleton<PVPLeagueManager>.Instance.IsLeagueRewardOnly = false;
    }
    void LoadBuff(int buffType, MainBuffItem buffItem, int plusType)
    {
        // Bit 0x04 of plusType switches the buff row on: plusType 5 (binary 101) shows it, while 3
        // (binary 011) hides it.
        var isNowBuff = (plusType & 0x04) == 0 ? false : true;
        if (isNowBuff)
        {
            BasicBuffInfo buff = null;
            // Takes the first owned buff whose DB buff_type matches.
            for (int i = 0; i < SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Count; i++)
            {
                var curBuff = SingletonBehaviour<PlayerAssetManager>.Instance.BuffList[i];
                var buffDB = SingletonBehaviour<DBManager>.Instance.GetBuffItem(curBuff.BuffInfo.buff_id);
                if (buffDB != null && buffDB.buff_type == buffType)
                {
                    buff = curBuff;
                    break;
                }
            }

            //없을 시 더미 버프
            if (buff == null)
            {
                // With no matching buff, a placeholder is built from the DB dummy id, with an end
                // time of now.
                buff = new BasicBuffInfo();

                BasicBuff basicBuff = new BasicBuff();
                basicBuff.buff_id = SingletonBehaviour<DBManager>.Instance.GetDummyBuffItemID(buffType);

                buff.BuffInfo = basicBuff;
                buff.EndTime = System.DateTime.Now;
            }

            buffItem.gameObject.SetActive(true);
            // For gold, the off marker is always the opposite of the buff row.
            if (buffType == (int)eBuffType.GOLDB)
            {
                GoldBuffOffItemObj.SetActive(false);
            }
            buffItem.CreateBuffItem(buff);
        }
        else
        {
            buffItem.gameObject.SetActive(false);
            if (buffType == (int)eBuffType.GOLDB)
            {
                GoldBuffOffItemObj.SetActive(true);
            }
        }
    }

    void ShowWinEffect()
    {
        // The win effect shows only when NowStage is 1.
        var isWinTarteSchid = Singleton<PVPLeagueManager>.Instance.NowStage == 1 ? true : false;
        ParentWinEffect.gameObject.SetActive(isWinTarteSchid);
    }


    void RewardBtnClick()
    {
        // The popup leaves back button handling and clears Waiting here only when
        // CPVPPopListManager does not hold it.
        if (!Singleton<CPVPPopListManager>.Instance.IsHaveObject(this)){
            AppBackButtonManager.Instance.RemoveObject(this);
            AppBackButtonManager.Instance.Waiting = false;
        }

        Close();
    }

    void ResetBtnClick()
    {
        if (!Singleton<CPVPPopListManager>.Instance.IsHaveObject(this))
        {
            AppBackButtonManager.Instance.RemoveObject(this);
            AppBackButtonManager.Instance.Waiting = false;
        }

        // Asks the loaded PVP subscene, if there is one, to reset the battle before closing.
        var subScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
        if (subScene != null)
        {
            GameListLEAGUEInfo gamescene = subScene.GetComponent<GameListLEAGUEInfo>();
            gamescene.BattleResetBtnClick();
        }

        Close();              
    }

    void Close()
    {
        // Clears PVPLeagueManager.LeagueComplete, then deactivates the popup (which runs
        // OnDisable), removes it from back button handling and destroys it.
        Singleton<PVPLeagueManager>.Instance.LeagueComplete = false;
        this.gameObject.SetActive(false);
        AppBackButtonManager.Instance.RemoveObject(this);

        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// Back button presses have no effect here; the popup closes only through its buttons.
    /// </summary>
    public void AppBackButtonClick()
    {
    }
}

/*
 * Fills one arena opponent row from a BasicArenaPlayer and handles its challenge button.
 * SetArenaItem must run first, because it stores the target id, the receiver used for the shop
 * popup and the list that gets the server reply, and TryBtnClick later reads all three. The row's
 * state is chosen by result. An opponent not yet played shows the reward for trying at full
 * opacity, and a played opponent shows win or lose, dimmed.
 */
using System;
using UnityEngine;

public class CPVPArenaItem : MonoBehaviour
{
    public UILabel ClubName;
    public UILabel LabelName;
    public UILabel LabelRank;
    public UISprite SprCard;
    public UISprite SprPVPIcon;
    public UISprite SprCountryIcon;
    public UISprite SprTeamCapacity;
    public Transform ParentTry;
    public Transform ParentTryGold;
    public Transform ParentTryGP;
    public Transform ParentNotTry;
    public Transform ParentNotTryWin;
    public Transform ParentNOtTryLose;
    public GameObject CardXObject;

    public GameObject[] AlphaObjects;

    /// <summary>
    /// Server id of the shown opponent. It is sent in the target info request and copied to the
    /// arena manager on a challenge.
    /// </summary>
    public int TargetSID;

    /// <summary>
    /// Must be a GameListLEAGUEInfo when the player has no globes, since TryBtnClick casts it to
    /// reach the shop prefab and the popup parent.
    /// </summary>
    private UnityEngine.Object ReceiveObject;
    private UnityEngine.Object ArenaGameList;

    public void SetArenaItem(BasicArenaPlayer ArenaPlayerInfo, UnityEngine.Object Receiver, GameList gamelist)
    {
        TargetSID = ArenaPlayerInfo.target_sid;
        ReceiveObject = Receiver;
        ArenaGameList = gamelist;

        Character data = DBManager.Instance.GetCharacter(ArenaPlayerInfo.ace_card);
        byte basicSkin = ArenaPlayerInfo.basic_skin;
        byte premiumSkin = ArenaPlayerInfo.special_skin;
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprCard, data, (int)ArenaPlayerInfo.special_enchant_lv, true, null, basicSkin, premiumSkin);
        Singleton<ResourceManager>.Instance.SetSprTeamCapacity(SprTeamCapacity, ArenaPlayerInfo.ability);
        LabelRank.text = ArenaPlayerInfo.rank.ToString() + "Rank";
        LabelName.text = Util.GetStringTrimNull(ArenaPlayerInfo.nickname, 0);
        // A null club name shows as empty text instead of going through the trim helper.
        ClubName.text = (ArenaPlayerInfo.club_name == null) ? string.Empty : Util.GetStringTrimNull(ArenaPlayerInfo.club_name, 0);

        ePVPLEAGUE league = Singleton<PVPManager>.Instance.GetLeague(ArenaPlayerInfo.pvp_score);
        SprPVPIcon.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName(league);

        string strCountry = Util.GetStringTrimNull(ArenaPlayerInfo.country,0);

        // The flag is shown only on the global server and only when a country string is present.
        // Its sprite is set only when the flag ends up active.
        SprCountryIcon.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer && !string.IsNullOrEmpty(strCountry));

        if(SprCountryIcon.gameObject.activeSelf)
        {
            SprCountryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(strCountry);
            SprCountryIcon.MakePixelPerfect();
        }

        // Result 0 means this opponent has not been challenged yet. Any other value counts as
        // played, with 1 as a win and every other value as a loss.
        bool bIsTry = (ArenaPlayerInfo.result == 0);
        ParentTry.gameObject.SetActive(bIsTry);
        ParentNotTry.gameObject.SetActive(!bIsTry);

        if(bIsTry)
        {
            // The gold shown for trying is looked up from the reward row for the opponent's pvp
            // score.
            PvpRewardLink pvpRewardinfo = Singleton<PVPManager>.Instance.GetPVPRewardItem(ArenaPlayerInfo.pvp_score);

            UILabel uiGoldText = ParentTryGold.Find("Label").GetComponent<UILabel>();
            uiGoldText.text = pvpRewardinfo.Pr_Arena_Gold.ToString();

            UILabel uiGPText = ParentTryGP.Find("Label").GetComponent<UILabel>();
			uiGPText.text = (1).ToString();

            // Restores full opacity, since an earlier call with a played result on the same object
            // would have left these objects dimmed.
            foreach (GameObject Object in AlphaObjects)
            {
                if (Object.GetComponent<UILabel>() != null)
                {
                    Object.GetComponent<UILabel>().alpha = 1.0f;
                }
                if (Object.GetComponent<UISprite>() != null)
                {
                    Object.GetComponent<UISprite>().alpha = 1.0f;
                }

            }

        }
        else //Win or  lose
        {
            bool bIsWin = ArenaPlayerInfo.result == 1;
            ParentNotTryWin.gameObject.SetActive(bIsWin);
            ParentNOtTryLose.gameObject.SetActive(!bIsWin);

            // The cross over the card is shown only for a win.
            CardXObject.SetActive(bIsWin);


            // Played rows drop every label and sprite in AlphaObjects to 0.75 opacity. An object
            // carrying both components gets both set.
            foreach (GameObject Object in AlphaObjects)
            {
                if (Object.GetComponent<UILabel>() != null)
                {
                    Object.GetComponent<UILabel>().alpha = 0.75f;
                }

                if (Object.GetComponent<UISprite>() != null)
                {
                    Object.GetComponent<UISprite>().alpha = 0.75f;
                }

            }

        }
    }

    void TryBtnClick()
    {
        // With zero globes no request is sent. The globe shop popup is opened instead, placed
        // under the list's arena popup parent and pushed back 10 units on z. It is given
        // ReceiveObject so its network replies reach the same list.
        int nGlobe = SingletonBehaviour<PlayerAssetManager>.Instance.Globe;
        if (nGlobe == 0)
        {
            GameListLEAGUEInfo gameList = ReceiveObject as GameListLEAGUEInfo;

            GameObject shopPopUp = Instantiate(gameList.PrefabGlobeShopPopup) as GameObject;

            shopPopUp.transform.parent = gameList.ParentArenaPopup;
            shopPopUp.transform.localScale = Vector3.one;
            shopPopUp.transform.localPosition = Vector3.back * 10;

            shopPopUp.GetComponent<CPVPGlobeShopPopup>().NetworkReceiver = ReceiveObject;
        }
        else
        {
            CS_ArenaTargetInfo infoMatchTarget = new CS_ArenaTargetInfo();
            infoMatchTarget.target_sid = TargetSID;
            // The receiver is registered before the request goes out so the SC_ARENA_TARGET_INFO
            // reply reaches ArenaGameList. The target id is then kept in the arena manager.
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ARENA_TARGET_INFO, ArenaGameList);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(infoMatchTarget, false);

            Singleton<PVPArenaManager>.Instance.ArenaMatchTargetSID = TargetSID;
        }
    }
}

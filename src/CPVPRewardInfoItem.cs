/*
 * Fills one league row of the reward info list for the selected tab. The popup calls SetRewardInfo
 * with the row's league index and the tab. The row sets the league's icon and title and shows only
 * the panel for that tab. It fills that panel from the DB reward link on the win and promote tabs,
 * or from the season reward table that PVPLeagueManager builds on the season tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPVPRewardInfoItem : MonoBehaviour
{
    public UISprite   SprIcon;
    public UILabel    LabelLeague;
    public UILabel    LabelVS;

    public GameObject        RewardCard;
    public UISprite          RewardCardImg;
    public UILabel           RewardCardCnt;
    public GameObject        NoReward;

    public UILabel RewardWinGP;
    public UILabel RewardWinGold;
    public UILabel RewardWinStoneBox;

    public UILabel RewardPromoteCry;
    public UILabel RewardPromoteDS;
    public GameObject RewardPromoteNone;

    public List<GameObject> RewardTypes = new List<GameObject>();

    public void SetRewardInfo(int nLeague, PVPRewardType type)
    {
        SprIcon.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName((ePVPLEAGUE)nLeague);
        // The title key is one-based: league index 0 reads ui_pvp_reward_Rank_1.
        LabelLeague.text   = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_pvp_reward_Rank_{0}", nLeague + 1));
       
        // Every tab panel is hidden first and then the one at index (int)type is shown.
        // RewardTypes must therefore be ordered WIN, PROMOTE, SEASON and hold at least three
        // entries.
        foreach (var type_item in RewardTypes)
            type_item.SetActive(false);
        RewardTypes[(int)type].SetActive(true);

        // The dictionary indexer throws when the key is absent. SetPVPLeagueInfo adds keys 0 to 6,
        // so nLeague must lie in that range and league info must have been stored first.
        var curr_season_reward = Singleton<PVPLeagueManager>.Instance.PVPSeasonRewards[(ePVPLEAGUE)nLeague];

        PvpRewardLink rewardLink = SingletonBehaviour<DBManager>.Instance.GetPVPRewardItem(nLeague);

        // The title position toggle is reset on every call and only the season tab turns it back
        // on, because the popup calls this same row again on each tab change.
        LabelLeague.GetComponent<CTogglePosition>().SetToggle(false);
        switch (type)
        {
            case PVPRewardType.WIN:
                RewardWinGP.text = SingletonBehaviour<DBManager>.Instance.GetText(rewardLink.Pr_Reward_GP_Text);
                RewardWinGold.text = SingletonBehaviour<DBManager>.Instance.GetText(rewardLink.Pr_Reward_Gold_Text);
                RewardWinStoneBox.text = SingletonBehaviour<DBManager>.Instance.GetText(rewardLink.Pr_Reward_Item_Text);
                break;
            case PVPRewardType.PROMOTE:
                // A zero amount hides that reward's whole row (the label's parent). The none
                // marker set at the end appears only when both amounts are zero.
                if(rewardLink.Pr_Promote_Cry == 0)
                    RewardPromoteCry.transform.parent.gameObject.SetActive(false);
                else
                {
                    RewardPromoteCry.transform.parent.gameObject.SetActive(true);
                    RewardPromoteCry.text = string.Format("*{0}", rewardLink.Pr_Promote_Cry);
                }

                if (rewardLink.Pr_Promote_Vip == 0)
                    RewardPromoteDS.transform.parent.gameObject.SetActive(false);
                else
                {
                    RewardPromoteDS.transform.parent.gameObject.SetActive(true);
                    RewardPromoteDS.text = string.Format("*{0}", rewardLink.Pr_Promote_Vip);
                }
                RewardPromoteNone.SetActive(rewardLink.Pr_Promote_Cry == 0 && rewardLink.Pr_Promote_Vip == 0);
                break;
            case PVPRewardType.SEASON:
                // The cost row reads x{count}, so CostCnt 3 shows x3. It is hidden when the count
                // is zero.
                if (curr_season_reward.CostCnt > 0)
                {
                    LabelVS.transform.parent.gameObject.SetActive(true);
                    LabelVS.text = string.Format("x{0}", curr_season_reward.CostCnt);
                }
                else
                    LabelVS.transform.parent.gameObject.SetActive(false);

                // A card count above zero shows the card thumbnail and *{count}. Otherwise the
                // no-reward marker replaces the card.
                if (curr_season_reward.Cnt > 0)
                {
                    RewardCard.SetActive(true);
                    NoReward.SetActive(false);
                    Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(RewardCardImg, SingletonBehaviour<DBManager>.Instance.GetCharacter(curr_season_reward.CardId), 0);
                    RewardCardCnt.text = string.Format("*{0}", curr_season_reward.Cnt);
                }
                else
                {
                    RewardCard.SetActive(false);
                    NoReward.SetActive(true);
                }
                LabelLeague.GetComponent<CTogglePosition>().SetToggle(true);
                // Moves any parenthesized part of the title onto its own line. This edits the
                // localized title already set near the top of the method.
                LabelLeague.text = LabelLeague.text.Replace("(", "\n(");
                break;
        }
    }
}

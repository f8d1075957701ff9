/*
 * Fills the player's own arena panel with the ace card image and frame, nickname, victory count,
 * league icon, and three bonus rows for effect, GP and gold. The bonus shown is the arena bonus
 * row keyed by the victory count, capped at the largest key in the table. Each bonus row transform
 * must have children named Label, Symbol and LabelInvaild, because SetEnableEffect,
 * SetInvalidEffect and SetVictoresLabel look them up by those names.
 */
using UnityEngine;

public class CPVPArenaUserInfo : MonoBehaviour
{
	public UITexture CardImgTexture;
    public UISprite SprCardBg;
    public UISprite SprFrame;

    public UILabel LabelName;
    public UILabel LabelVictories;
    // League Icon Sprite
    public UISprite SprPVPIcon;

    public Transform ParentEffect;
    public Transform ParentIncEff;
    public Transform ParentIncGP;
    public Transform ParentIncGold;

    public void SetPVPArenaUserInfo()
    {
        {
            InvenCard card = Singleton<PVPManager>.Instance.PVPAceCard;
            Character data = card.CharInfo;

            string strCard = Singleton<ResourceManager>.Instance.GetCardImageCSName(card);

            // The texture is turned off before the asset bundle load is requested, and the image
            // is then positioned for this card.
            CardImgTexture.enabled = false;
            SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(CardImgTexture.gameObject, strCard, typeof(UITexture), eASSETSHADER.NONE);
            Singleton<ResourceManager>.Instance.AdjustPositionFriendListCardImg(CardImgTexture.transform, card);


            this.SprCardBg.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(data.Ch_Element, data.Ch_Value, false);
            this.SprFrame.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementFrameSprName(data.Ch_Element);

        }

        this.LabelName.text = Util.GetStringTrimNull(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.NickName, 0);
        this.LabelVictories.text = Singleton<PVPArenaManager>.Instance.Victories.ToString();


        {
            // The effect parent is shown only once there is at least one victory.
            ParentEffect.gameObject.SetActive(Singleton<PVPArenaManager>.Instance.Victories > 0);
            this.SprPVPIcon.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName(Singleton<PVPManager>.Instance.GetLeague(Singleton<PVPManager>.Instance.PVPScore));
        }

        string StrEffect = string.Empty;
        string StrGP = string.Empty;
        string StrGold = string.Empty;

        ArenaBonus iArenaBonus = SingletonBehaviour<DBManager>.Instance.GetMaxArenaBonus();

        // Takes the smaller of the table's largest key and the victory count. With a largest key
        // of 10, 3 victories read row 3 and 15 victories read row 10.
        int MaxRowkey = iArenaBonus.Key > Singleton<PVPArenaManager>.Instance.Victories ? Singleton<PVPArenaManager>.Instance.Victories : iArenaBonus.Key;

        iArenaBonus = SingletonBehaviour<DBManager>.Instance.GetArenaBonus(MaxRowkey);
        if (iArenaBonus != null)
        {
            // A row with no GP, gold or buff, or no row at all, switches all three rows to their
            // invalid label and returns before any text is written.
            if (iArenaBonus.AB_Bonus_GP == 0 && iArenaBonus.AB_Bonus_Gold == 0 && iArenaBonus.AB_Bonus_Buff == 0)
            {
                SetInvalidEffect();
                return;
            }

            Skill data = SingletonBehaviour<DBManager>.Instance.GetSkill(iArenaBonus.AB_Bonus_Buff);
            // A buff id with no skill entry hides only the effect row's label and symbol, while
            // the GP and gold rows still show.
            if (data != null)
            {
                StrEffect = data.GetDescStr(1, 1);
                SetEnableEffect(ParentIncEff, true);
            }
            else
            {
                ParentIncEff.Find("Label").gameObject.SetActive(false);
                ParentIncEff.Find("Symbol").gameObject.SetActive(false);
                ParentIncEff.Find("LabelInvaild").gameObject.SetActive(true);
            }

            StrGP = "GP +" + iArenaBonus.AB_Bonus_GP;
            StrGold = "Gold +" + iArenaBonus.AB_Bonus_Gold;

            // The GP and gold rows are animated when their bonus is positive and dimmed to half
            // opacity when it is zero. Their text is written either way.
            SetEnableEffect(ParentIncGP, iArenaBonus.AB_Bonus_GP > 0);
            SetEnableEffect(ParentIncGold, iArenaBonus.AB_Bonus_Gold > 0);
        }
        else
        {
            SetInvalidEffect();
            return;
        }

        SetVictoresLabel(ParentIncEff, StrEffect);
        SetVictoresLabel(ParentIncGP, StrGP);
        SetVictoresLabel(ParentIncGold, StrGold);
    }

    private void SetVictoresLabel(Transform Parent, string strLabel)
    {
        UILabel uiLabel = Parent.Find("Label").GetComponent<UILabel>();
        uiLabel.text = strLabel;
    }

    /// <summary>
    /// Enabling restarts the alpha tweens on Label and Symbol from their start. Disabling leaves
    /// the tweens as they are and sets both to 0.5 opacity.
    /// </summary>
    private void SetEnableEffect(Transform Parent, bool bEnable)
    {
        if (bEnable)
        {
            TweenAlpha tween = Parent.Find("Label").GetComponent<TweenAlpha>();
            tween.enabled = true;
            tween.Reset();

            tween = Parent.Find("Symbol").GetComponent<TweenAlpha>();
            tween.enabled = true;
            tween.Reset();
        }
        else
        {
            Parent.Find("Label").GetComponent<UILabel>().alpha = 0.5f;
            Parent.Find("Symbol").GetComponent<UISprite>().alpha = 0.5f;
        }
    }
    
    /// <summary>
    /// Hides the label and symbol and shows the invalid label on all three rows.
    /// </summary>
    private void SetInvalidEffect()
    {
        ParentIncEff.Find("Label").gameObject.SetActive(false);
        ParentIncEff.Find("Symbol").gameObject.SetActive(false);
        ParentIncEff.Find("LabelInvaild").gameObject.SetActive(true);

        ParentIncGP.Find("Label").gameObject.SetActive(false);
        ParentIncGP.Find("Symbol").gameObject.SetActive(false);
        ParentIncGP.Find("LabelInvaild").gameObject.SetActive(true);

        ParentIncGold.Find("Label").gameObject.SetActive(false);
        ParentIncGold.Find("Symbol").gameObject.SetActive(false);
        ParentIncGold.Find("LabelInvaild").gameObject.SetActive(true);
    }

}

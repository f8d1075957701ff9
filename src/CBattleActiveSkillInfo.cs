/*
 * Shows or hides an info bar for a card's active skill. Showing plays the slide tween forward and
 * fills in the skill icon, the first effect's icon, a side cap chosen by card owner, and a
 * description built from the card and skill levels. It returns without showing anything if the
 * card, its data, its skill, its effect list or any widget is missing.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;

public class CBattleActiveSkillInfo : MonoBehaviour
{
    public TweenPosition TwPos;

    public UISprite SprIcon;
    public UISprite SprEff;
    public UILabel LabelDec;
    public UISprite SprCap;


    public void SetShow(bool bShow, Card CardInfo)
    {
        if (bShow)
        {
            Skill ActiveSkillData = (CardInfo != null && CardInfo.data != null) ? CardInfo.data.ActiveSkill : null;
            if (CardInfo == null || CardInfo.data == null || ActiveSkillData == null)
                return;

            if (ActiveSkillData.SkEffectInfoList.Length == 0)
                return;

            if (SprIcon == null || SprEff == null || SprCap == null || LabelDec == null)
                return;            

            this.TwPos.Play(true);

            Singleton<ResourceManager>.Instance.SetSkillIconSpr(SprIcon, ActiveSkillData.Sk_icon);
            // Only the first skill effect's icon is shown.
            SprEff.spriteName = Singleton<ResourceManager>.Instance.GetBuffIconName((eSKEFFECT)ActiveSkillData.SkEffectInfoList[0].Sk_Effect);
            SprCap.spriteName = CardInfo.IsUserPlayerCard() ? "infoBar_left_cap_blue" : "infoBar_left_cap_org";
            LabelDec.text = ActiveSkillData.GetDescStr(CardInfo.data.Lv, CardInfo.data.MainSkLv);
        }
        else if(TwPos.enabled == false && TwPos.tweenFactor > 0.0f)
        {
            this.TwPos.Play(false);
        }
    }
}

/*
 * Holds one skill effect applied to a card: its effect type, value, remaining ATB life, count,
 * source card levels and the condition objects that gate it. It is built either from an
 * active-count skill record or through SetSKCardEffect from a CardSkill. SetSKCardEffect also
 * fills ConditionList by reflection from the skill's condition rows. IsValidConditionList combines
 * those conditions with OR or AND as the skill data says. IsLive keeps the effect alive while
 * LivedATB and EffectCount are both non-negative. Skills that BattleSkillManager reports as active
 * pass type get LivedATB raised to int.MaxValue, so they never run out by ATB.
 * SKCardRoundTickEffect adds an owner card and a round-tick effect object.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SKCardEffect
{

   
    public eSKEFFECT eSkillEffect;
    public float EffectValue;
    public int LivedATB;
    public int EffectCount;
    public bool IsEffectShow;
    public int SkillId;
    public eSkType SkillType;
    public int AddOnCount;

    public bool ActiveSkillPassType;

    public List<SK_Con_Base> ConditionList = new List<SK_Con_Base>();

    public Card EffectOwnCard;
    public int EffectCardLevel;
    public int EffectSkillLevel;
    public int ItemID;

    public SKCardEffect()
    {
    }

    public SKCardEffect(ActiveCountExeSkill ActiveCountExeSkillInfo, Card CardInfo, Skill SkillData)
    {
        SkillId = ActiveCountExeSkillInfo.SkillId;
        EffectCount = ActiveCountExeSkillInfo.SkillCount;
        LivedATB = ActiveCountExeSkillInfo.LiveATB;
        EffectOwnCard = CardInfo;
        EffectCardLevel = CardInfo.data.Lv;
        EffectSkillLevel = ActiveCountExeSkillInfo.SkillLevel;
        eSkillEffect = (eSKEFFECT)SkillData.Sk_Effect1;
        SkillType = SkillData.Sk_Type;

        // This runs last so that a pass-type skill overrides the LivedATB just copied from the
        // record.
        SetActiveSkillPassTypeLiveATB(SkillData);
    }

    public virtual void SetSKCardEffect(CardSkill _CardSkill, eSKEFFECT eEffect, float fValue, int SkillLv, Card TargetCard = null, User TargetUser = null)
    {
        SkillId = _CardSkill.SkillId;
        eSkillEffect = eEffect;
        EffectValue = fValue;
        LivedATB = _CardSkill.LivedATB;
        EffectCount = _CardSkill.EffectCount;
        AddOnCount = 1;
        EffectOwnCard = _CardSkill.CardInfo;
        
        // With no source card, the card level falls back to 1.
        if (_CardSkill.CardInfo == null) EffectCardLevel = 1;
        else EffectCardLevel = _CardSkill.CardInfo.data.Lv;
        
        EffectSkillLevel = SkillLv;
        ItemID = _CardSkill.ItemID;

        CreateCondition(_CardSkill, TargetCard, TargetUser);

        // This runs after LivedATB is copied from the CardSkill, so a pass-type skill replaces
        // that value with int.MaxValue.
        SetActiveSkillPassTypeLiveATB(SingletonBehaviour<DBManager>.Instance.GetSkill(SkillId));
    }

    void SetActiveSkillPassTypeLiveATB(Skill SkillData)
    {
        // When no BattleSkillManager exists, the effect is still built and LivedATB keeps its
        // given value.
        if (BattleSkillManager.Instance != null && BattleSkillManager.Instance.IsActiveSkillPassType(SkillData))
        {
            ActiveSkillPassType = true;
            LivedATB = int.MaxValue;
        }
    }

    public virtual void CreateCondition(CardSkill _CardSkill, Card TargetCard, User TargetUser)
    {
        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(SkillId);
        if (SkillData == null)
            return;

        SkillType = SkillData.Sk_Type;
        // Without a BattleSkillManager the effect is never shown.
        IsEffectShow = BattleSkillManager.Instance == null ? false : BattleSkillManager.Instance.IsSkillCardEffectShow(SkillData);

        SK_Con_Base conCreateInfo = null;
        for (int i = 0; i < SkillData.SkSkConditionInfoList.Length; i++)
        {
            SkConditionInfo SkConInfo = SkillData.SkSkConditionInfoList[i];
            if (SkConInfo.Sk_condition != (int)eSKCONDITION.NOTHING)
            {
                // The condition class is found by reflection from the enum member name. Each
                // eSKCONDITION value other than NOTHING needs an SK_Con_Base subclass with exactly
                // that name that Type.GetType can resolve, so renaming either side breaks the
                // lookup.
                conCreateInfo = (SK_Con_Base)System.Activator.CreateInstance(System.Type.GetType(((eSKCONDITION)SkConInfo.Sk_condition).ToString()));
                ConditionList.Add(conCreateInfo);
                conCreateInfo.SetCondition(_CardSkill, SkConInfo.Sk_condition_value, TargetCard, TargetUser);
            }
        }
    }

    public virtual bool IsValidConditionList()
    {
        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(SkillId);
        // In OR mode the result is true as soon as any condition reports valid, so an empty list
        // gives false. In AND mode the result is false as soon as any condition is invalid, so an
        // empty list gives true. Any other check mode gives true. Each foreach only looks at the
        // first match of the lazy query and then breaks.
        if (SkillData.Sk_condition_check == (int)eSK_COND_CHECK.OR)
        {
            var result = from prop in ConditionList where prop.IsValidSkillEffect() == true select prop;
            foreach (var search in result)
            {
                if (search != null) return true;
                break;
            }
            return false;
        }
        else if (SkillData.Sk_condition_check == (int)eSK_COND_CHECK.AND)
        {
            var result = from prop in ConditionList where prop.IsValidSkillEffect() == false select prop;
            foreach (var search in result)
            {
                if (search != null) return false;
                break;
            }
            return true;
        }
        return true;
    }

    public virtual void SetEffectRefresh(Skill SkillData, CardSkill CardSkillInfo)
    {
        // A refresh resets the remaining ATB life and the show flag from the new data but keeps
        // EffectValue and EffectCount.
        LivedATB = CardSkillInfo.LivedATB;
        IsEffectShow = BattleSkillManager.Instance == null ? false : BattleSkillManager.Instance.IsSkillCardEffectShow(SkillData);
    }

    public virtual bool IsLive()
    {
        // Zero still counts as live; the effect ends only once either value drops below zero. For
        // example, LivedATB 0 with EffectCount 2 is still live.
        if ((LivedATB >= 0) && (EffectCount >= 0)) return true;
        return false;
    }
}

public class SKCardRoundTickEffect : SKCardEffect
{
    public Card OwnCard;
    public SK_RT_Eff_Base Skill_RT_Effect;

    public SKCardRoundTickEffect()
        : base()
    {
    }
}

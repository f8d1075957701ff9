/*
 * Fills one skill-effect icon widget from an effect record and a value. BattleSkillManager decides
 * whether the effect counts as a buff, and that flag picks blue or orange sprite variants, the
 * label outline color and the blue or red animation frames on the child effects. The manager also
 * formats the value label and sets the icon sprite. SetObject is the only entry point; the private
 * helpers only map the buff flag to a sprite name.
 */
using UnityEngine;

public class ActiveCardSkillEffectIcon : MonoBehaviour {

    public UISprite SprBG;
    public UISprite SprValueBG;
    public UISprite SprDecoBG0;
    public UISprite SprDecoBG1;
    public UISprite SprIcon;

    public UILabel LabelValue;

    public Transform ParentEffect;

    public void SetObject(SkEffectInfo EffectInfo, float fValue)
    {        
        eSKEFFECT eSkEffect = (eSKEFFECT)EffectInfo.Sk_Effect;
        bool bBuffEffect = BattleSkillManager.Instance.IsSkillEffectBuff(eSkEffect);

        // Rate skills arrive scaled by 100, so a value of 2500 becomes 25.0 before GetEffectValue
        // formats it; other effects pass through unchanged.
        float fRealValue = BattleSkillManager.Instance.IsRateSkill(eSkEffect) ? fValue / 100.0f : fValue;

        SprBG.spriteName = GetSprBGName(bBuffEffect);
        SprValueBG.spriteName = GetSprValueBGName(bBuffEffect);
        SprDecoBG0.spriteName = GetSprDecoBGName(bBuffEffect);
        // The second wing copies the first wing's name, so both decorations always show the same
        // color.
        SprDecoBG1.spriteName = SprDecoBG0.spriteName;
        LabelValue.text = BattleSkillManager.Instance.GetEffectValue(eSkEffect, fRealValue);
        LabelValue.effectColor = BattleSkillManager.Instance.GetSkillEffectIconColor(bBuffEffect);

        BattleSkillManager.Instance.SetCardSkillEffectIcon(SprIcon, eSkEffect);

        string EffectPrefix = bBuffEffect ? "ef_blueball_ani_" : "ef_redball_ani_";

        // This iterates only the direct children of ParentEffect. Each child needs a
        // UISpriteAnimation on itself or below it, otherwise GetComponentInChildren returns null
        // and the assignment throws.
        foreach (Transform EffectTrans in ParentEffect)
        {
            EffectTrans.GetComponentInChildren<UISpriteAnimation>().namePrefix = EffectPrefix;
        }
    }

    private string GetSprBGName(bool bBuffEffect)
    {
        return bBuffEffect ? "ef_skill_back_blue" : "ef_skill_back_org";
    }

    private string GetSprValueBGName(bool bBuffEffect)
    {
        return bBuffEffect ? "ef_skill_info_blue" : "ef_skill_info_org";
    }

    private string GetSprDecoBGName(bool bBuffEffect)
    {
        return bBuffEffect ? "ef_skill_wing_blue" : "ef_skill_wing_org";
    }
}

/*
 * Fills one buff icon slot from an active skill effect on a card. It chooses between the skill,
 * system and item sprites based on whether the effect's owner card has the skill and on the
 * skill's type. It then fills the stack-count and activation-count labels when the skill uses
 * them. Unless the update is realtime, it replays the fade-in tweens on the buff sprite and both
 * labels.
 */
using UnityEngine;

public class BattleBuffSkillIcon : MonoBehaviour
{
	/// <summary>
	/// Current count, then an NGUI bracket colour tag that recolours the slash and maximum;
	/// EffectCount 2 and Sk_Count 3 give "2[C4C4C4]/3".
	/// </summary>
	private const string c_strActiveCountColor = "{0}[C4C4C4]/{1}";

	public UISprite		SprBG;
	public UISprite		SprBuffIcon;
	public UISprite		SprSkillIcon;
	public UISprite		SprItemIcon;
	public UISprite		SprSystemIcon;
	public UILabel		LabelAddCount;
	public UILabel		LabelActiveCount;

	public void SetBattleBuffSkillIcon(SKCardEffect CardEffectInfo, bool realtime)
	{
		// Cleared first so that a reused slot shows no counts when the skill has neither stacking
		// nor counted activations.
		LabelAddCount.text = string.Empty;
		LabelActiveCount.text = string.Empty;

		// The database record supplies the icon and counts in every branch; HaveSkillData only
		// picks the branch.
		Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(CardEffectInfo.SkillId);
		bool bbSkillEffectBuff = BattleSkillManager.Instance.IsSkillEffectBuff(CardEffectInfo.eSkillEffect);
		SprBuffIcon.spriteName = Singleton<ResourceManager>.Instance.GetBuffIconName(CardEffectInfo.eSkillEffect);

		// A skill the owner card has is checked before the type tests, so it gets the framed skill
		// icon whatever its type.
		Skill HaveSkillData =  CardEffectInfo.EffectOwnCard.data.GetHaveSkill(CardEffectInfo.SkillId);
		if (HaveSkillData != null)
		{
			SprItemIcon.gameObject.SetActive(false);
			SprSystemIcon.gameObject.SetActive(false);
			SprBG.gameObject.SetActive(true);
			SprSkillIcon.gameObject.SetActive(true);
			Singleton<ResourceManager>.Instance.SetSkillIconSpr(SprSkillIcon, SkillData.Sk_icon);
		}
		else if (SkillData.Sk_Type == eSkType.system)
		{
			SprSkillIcon.gameObject.SetActive(false);
			SprItemIcon.gameObject.SetActive(false);
			SprBG.gameObject.SetActive(false);
			SprSystemIcon.gameObject.SetActive(true);
			Singleton<ResourceManager>.Instance.SetSkillIconSpr(SprSystemIcon, SkillData.Sk_icon);
			// System icons drop the background frame, take their native sprite size and sit
			// slightly forward on z.
			SprSystemIcon.MakePixelPerfect();
			SprSystemIcon.transform.localPosition = Vector3.forward * 0.1f;
		}
		else if(SkillData.Sk_Type == eSkType.item)
		{
			SprSkillIcon.gameObject.SetActive(false);
			SprSystemIcon.gameObject.SetActive(false);
			SprBG.gameObject.SetActive(false);
			SprItemIcon.gameObject.SetActive(true);
			// If no item matches ItemID, the sprite keeps whatever name it had before.
			Item item_data = SingletonBehaviour<DBManager>.Instance.GetItem(CardEffectInfo.ItemID);
			if (item_data != null)
				SprItemIcon.spriteName = item_data.It_Icon_image;
		}
		else
		{
			SprItemIcon.gameObject.SetActive(false);
			SprSystemIcon.gameObject.SetActive(false);
			SprBG.gameObject.SetActive(true);
			SprSkillIcon.gameObject.SetActive(true);
			Singleton<ResourceManager>.Instance.SetSkillIconSpr(SprSkillIcon, SkillData.Sk_icon);
		}
		
		// Stacking skills show AddOnCount outlined in the buff or debuff colour.
		if(SkillData.Sk_skill_addon == 1)	// 중첩
		{
			LabelAddCount.effectColor = Singleton<ResourceManager>.Instance.GetBuffTypeOutLineColor(bbSkillEffectBuff);
			LabelAddCount.text = CardEffectInfo.AddOnCount.ToString();
		}

		if(BattleSkillManager.Instance.IsEffectActiveCountMaintainSkill(SkillData) == true
			|| BattleSkillManager.Instance.IsEffectActiveCountExecuteSkill(SkillData) == true)
		{
			LabelActiveCount.text = string.Format(c_strActiveCountColor, CardEffectInfo.EffectCount, SkillData.Sk_Count);
		}

		// Non-realtime updates reset each tween to its start and re-enable it so the fade plays
		// again; realtime updates leave the current alpha as it is.
		if(realtime == false)
		{
			TweenAlpha tween_alpha = SprBuffIcon.GetComponent<TweenAlpha>();
			tween_alpha.Reset();
			tween_alpha.tweenFactor = 0.0f;
			tween_alpha.enabled = true;
			tween_alpha = LabelAddCount.GetComponent<TweenAlpha>();
			tween_alpha.Reset();
			tween_alpha.tweenFactor = 0.0f;
			tween_alpha.enabled = true;
			tween_alpha = LabelActiveCount.GetComponent<TweenAlpha>();
			tween_alpha.Reset();
			tween_alpha.tweenFactor = 0.0f;
			tween_alpha.enabled = true;
		}
	}
}

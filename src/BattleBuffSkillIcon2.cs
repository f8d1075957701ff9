/*
 * Fills a buff row that also shows the skill's name and a description, with outline and text
 * colours chosen by whether the effect counts as a buff. The icon branches and count labels follow
 * the simpler slot's rules. Item skills build the description inline, while the other branches
 * call GetSkillDescByBuffCheck with the record that picked the branch. That helper reads
 * Sk_buff_check. With 0 it computes the live effect values through BattleSkillManager into
 * arEffectValue and formats them. With 1 it formats by the levels stored on the effect. Any other
 * value gives an empty string.
 */
using UnityEngine;

public class BattleBuffSkillIcon2 : MonoBehaviour
{
	private const string c_strActiveCountColor = "{0}[C4C4C4]/{1}";

	public UISprite		SprBG;
	public UISprite		SprBuffIcon;
	public UISprite		SprSkillIcon;
	public UISprite		SprItemIcon;
	public UISprite		SprSystemIcon;
	public UILabel		LabelName;
	public UILabel		LabelDesc;
	public UILabel		LabelAddCount;
	public UILabel		LabelActiveCount;

	/// <summary>
	/// Card from the latest call; used as the card whose effect values are computed.
	/// </summary>
	private Card m_CardInfo;
	/// <summary>
	/// Rebuilt for each computed description with one slot per effect info, then filled through ref
	/// by SetSkillEffectValue.
	/// </summary>
	private float[] arEffectValue;

	public void SetBattleBuffSkillIcon(Card CardInfo, SKCardEffect CardEffectInfo, bool realtime)
	{
		m_CardInfo = CardInfo;

		LabelAddCount.text = string.Empty;
		LabelActiveCount.text = string.Empty;

		Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(CardEffectInfo.SkillId);
		SprBuffIcon.spriteName = Singleton<ResourceManager>.Instance.GetBuffIconName(CardEffectInfo.eSkillEffect);
		bool bbSkillEffectBuff = BattleSkillManager.Instance.IsSkillEffectBuff(CardEffectInfo.eSkillEffect);
		LabelName.effectColor = Singleton<ResourceManager>.Instance.GetBuffTypeOutLineColor(bbSkillEffectBuff);
		LabelDesc.effectColor = Singleton<ResourceManager>.Instance.GetBuffTypeOutLineColor(bbSkillEffectBuff);
		LabelDesc.color = Singleton<ResourceManager>.Instance.GetBuffTypeTextColor(bbSkillEffectBuff);
		// Name comes from the skill's text id and passes through GetRemoveEncode before it is
		// shown.
		LabelName.text = UIUtil.GetRemoveEncode(SingletonBehaviour<DBManager>.Instance.GetText(SkillData.Sk_na_id_Symbol));

		Skill HaveSkillData =  CardEffectInfo.EffectOwnCard.data.GetHaveSkill(CardEffectInfo.SkillId);
		if (HaveSkillData != null)
		{
			SprItemIcon.gameObject.SetActive(false);
			SprSystemIcon.gameObject.SetActive(false);
			SprBG.gameObject.SetActive(true);
			SprSkillIcon.gameObject.SetActive(true);
			Singleton<ResourceManager>.Instance.SetSkillIconSpr(SprSkillIcon, SkillData.Sk_icon);
			// The owner card's own record decides the buff check, while the database record
			// supplies the description text.
			LabelDesc.text = GetSkillDescByBuffCheck(HaveSkillData, SkillData, m_CardInfo, CardEffectInfo);
		}
		else if (SkillData.Sk_Type == eSkType.system)
		{
			SprSkillIcon.gameObject.SetActive(false);
			SprBG.gameObject.SetActive(false);
			SprItemIcon.gameObject.SetActive(false);
			SprSystemIcon.gameObject.SetActive(true);
			Singleton<ResourceManager>.Instance.SetSkillIconSpr(SprSystemIcon, SkillData.Sk_icon);
			SprSystemIcon.MakePixelPerfect();
			SprSystemIcon.transform.localPosition = Vector3.forward * 0.1f;
			// System and plain skills use the database record both for the check and for the text.
			LabelDesc.text = GetSkillDescByBuffCheck(SkillData, SkillData, m_CardInfo, CardEffectInfo);
		}
		else if(SkillData.Sk_Type == eSkType.item)
		{
			SprSkillIcon.gameObject.SetActive(false);
			SprSystemIcon.gameObject.SetActive(false);
			SprBG.gameObject.SetActive(false);
			SprItemIcon.gameObject.SetActive(true);
			Item item_data = SingletonBehaviour<DBManager>.Instance.GetItem(CardEffectInfo.ItemID);
			if (item_data != null)
				SprItemIcon.spriteName = item_data.It_Icon_image;

			// Item skills always compute live values, matching the buff-check 0 path of the
			// helper.
			arEffectValue = new float[SkillData.SkEffectInfoList.Length];

			BattleSkillManager.Instance.SetSkillEffectValue(m_CardInfo, CardEffectInfo, ref arEffectValue);

			LabelDesc.text = SkillData.GetDescStrBySKCardEffect(arEffectValue[0], arEffectValue[1], arEffectValue[2],
				arEffectValue[3], arEffectValue[4]);
		}
		else
		{
			SprItemIcon.gameObject.SetActive(false);
			SprSystemIcon.gameObject.SetActive(false);
			SprBG.gameObject.SetActive(true);
			SprSkillIcon.gameObject.SetActive(true);
			Singleton<ResourceManager>.Instance.SetSkillIconSpr(SprSkillIcon, SkillData.Sk_icon);
			LabelDesc.text = GetSkillDescByBuffCheck(SkillData, SkillData, m_CardInfo, CardEffectInfo);
		}
		
		// Stacking skills show AddOnCount outlined in the buff or debuff colour.
		if(SkillData.Sk_skill_addon == 1)	// 중첩
		{
			LabelAddCount.effectColor = Singleton<ResourceManager>.Instance.GetBuffTypeOutLineColor(bbSkillEffectBuff);
			LabelAddCount.text = CardEffectInfo.AddOnCount.ToString();
		}

		if (BattleSkillManager.Instance.IsEffectActiveCountMaintainSkill(SkillData) == true
			|| BattleSkillManager.Instance.IsEffectActiveCountExecuteSkill(SkillData) == true)
		{
			// E.g. EffectCount 1 and Sk_Count 4 give "1[C4C4C4]/4".
			LabelActiveCount.text = string.Format(c_strActiveCountColor, CardEffectInfo.EffectCount, SkillData.Sk_Count);
		}

		// Non-realtime updates replay the three fade-in tweens from the start.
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

	private string GetSkillDescByBuffCheck(Skill CheckSkillData, Skill SkillData, Card CardInfo, SKCardEffect _CardEffectInfo)
	{
		// Flag 0 means values depend on the battle state: e.g. a skill with three effect infos
		// gets a three-slot array filled for this card and effect.
		if (CheckSkillData.Sk_buff_check == 0)
		{
			arEffectValue = new float[SkillData.SkEffectInfoList.Length];

			BattleSkillManager.Instance.SetSkillEffectValue(CardInfo, _CardEffectInfo, ref arEffectValue);

			return SkillData.GetDescStrBySKCardEffect(arEffectValue[0], arEffectValue[1], arEffectValue[2],
				arEffectValue[3], arEffectValue[4]);
		}
		else if(CheckSkillData.Sk_buff_check == 1)
		{
			// Flag 1 formats only from the card and skill levels recorded on the effect, with no
			// live computation.
			return SkillData.GetDescStr(_CardEffectInfo.EffectCardLevel, _CardEffectInfo.EffectSkillLevel);
		}
		else
		{
			// Any other flag leaves the description blank.
			return string.Empty;
		}
	}
}

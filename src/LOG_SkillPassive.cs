/*
 * Writes a passive skill log as "skill name:description" for the skill whose id is value1, under
 * the same weather rules as active skill logs. For support skills, a weather or extra weather
 * skill with SK_Eff_DecRateSupportType rescales each shown effect value by the card's
 * RateSupportType. Otherwise the description comes from value2 and value3.
 */
using UnityEngine;

// 패시브 카드 스킬 발생 로그
public class LOG_SkillPassive : Log_Base
{
	public override void SetBattleLog(Card CardInfo, User player, eBATTLELOG _type, int value1 = 0, int value2 = 0, int value3 = 0, int logindex = 1)
	{
		// The caller's log index is kept because BattleLogManager compares it to drop a repeat of
		// the same skill.
		int nLogIndex = logindex;
		// value2 and value3 are stored as 0 in the base, yet the text below still uses the
		// arguments.
		base.SetBattleLog(CardInfo, player, _type, value1, 0, 0, nLogIndex);

		Skill cSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(value1);

		// 날씨 효과 참조
		Skill Weather = SingletonBehaviour<DBManager>.Instance.GetSkill(Singleton<MatchManager>.Instance.GetWeatherSkillId(Singleton<BattleInfo>.Instance.Weather));
		Skill WeatherExt = SingletonBehaviour<DBManager>.Instance.GetSkill(Singleton<MatchManager>.Instance.GetWeatherSkillId(Singleton<BattleInfo>.Instance.WeatherExt));

		// 서포트 효과 로그 표시 값 수정 ( 기본 + 기본 * 날씨 증가분 )

		if (null != cSkill
		&& null != Weather
		&& true == BattleSkillManager.Instance.IsHaveSkillEffect(Weather, eSKEFFECT.SK_Eff_DecRateSupportType)
		&& cSkill.ePassiveType == ePASSIVETYPE.SUPPORT)
		{
			float[] fEffect = new float[cSkill.SkEffectInfoList.Length];
			BattleSkillManager.Instance.GetSkillEffectValues(cSkill, ref fEffect, value2, value3);

			for (int i = 0; i < fEffect.Length; i++)
			{
				// Example: an effect value of 20 with RateSupportType 0.25 becomes 25; m_Card must
				// not be null here.
				fEffect[i] = fEffect[i] + (fEffect[i] * m_Card.RateSupportType);
			}

			// Uses indexes 0 to 4, so SkEffectInfoList needs at least five entries.
			m_Label.text = string.Format("{0}:{1}", SingletonBehaviour<DBManager>.Instance.GetText(cSkill.Sk_na_id_Symbol),
				cSkill.GetDescStrBySKCardEffect(fEffect[0], fEffect[1], fEffect[2], fEffect[3], fEffect[4]));
		}
		else if (null != cSkill
		&& null != WeatherExt
		&& true == BattleSkillManager.Instance.IsHaveSkillEffect(WeatherExt, eSKEFFECT.SK_Eff_DecRateSupportType)
		&& cSkill.ePassiveType == ePASSIVETYPE.SUPPORT)
		{
			// This branch runs only when the main weather had no match.
			float[] fEffect = new float[cSkill.SkEffectInfoList.Length];
			BattleSkillManager.Instance.GetSkillEffectValues(cSkill, ref fEffect, value2, value3);

			for (int i = 0; i < fEffect.Length; i++)
			{
				fEffect[i] = fEffect[i] + (fEffect[i] * m_Card.RateSupportType);
			}

			m_Label.text = string.Format("{0}:{1}", SingletonBehaviour<DBManager>.Instance.GetText(cSkill.Sk_na_id_Symbol),
				cSkill.GetDescStrBySKCardEffect(fEffect[0], fEffect[1], fEffect[2], fEffect[3], fEffect[4]));
		}
		else if (null != cSkill)
		{
			// A skill id with no data leaves the label text unchanged.
			m_Label.text = string.Format("{0}:{1}", SingletonBehaviour<DBManager>.Instance.GetText(cSkill.Sk_na_id_Symbol), cSkill.GetDescStr(value2, value3));
		}
	}
}

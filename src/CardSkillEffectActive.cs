/*
 * Fills an effect marker with the skill's icon from its database entry and with a buff sprite
 * chosen by the effect type.
 */
using UnityEngine;

public class CardSkillEffectActive : MonoBehaviour
{
	public UISprite SprIcon;
	public UISprite SprEff;

	public void SetEffect (SKCardEffect effect)
	{
		Skill skInfo = SingletonBehaviour<DBManager>.Instance.GetSkill (effect.SkillId);
		Singleton<ResourceManager>.Instance.SetSkillIconSpr (SprIcon, skInfo.Sk_icon);

		SprEff.spriteName = Singleton<ResourceManager>.Instance.GetBuffIconName (effect.eSkillEffect);
	}
}

using UnityEngine;

/// <summary>
/// 스킬 효과 정보
/// </summary>
public class SkillEffect
{
	/// <summary>
	/// Holds one effect's type, target selector, handler, owner and card.
	/// </summary>
	public eSKEFFECT eEffectType;
	public SK_Tar_Base Target;
	public SK_Eff_Base Effect;
	public int SkillIndex;
	public User Owner;
	public Card OwnCard;
	public int LivedTime;
}

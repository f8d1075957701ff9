/*
 * Draws one row of the rank-up reward list and fills the reward icon and text for a reward type.
 * SetData shows the rank value, fills the first reward through SetEtcItemDesc, and picks at most
 * one of three state markers by comparing the rank with the player's HomeLv. SetEtcItemDesc is
 * static and takes its target transform and label as arguments. It shows only the typeParent child
 * named after the reward.
 */
using UnityEngine;

public class RankupRewardNoticeItem : MonoBehaviour {

	public GameObject m_Achieve;
	public GameObject m_AftAchieve;
	public GameObject m_BefAchieve;
	public UILabel m_Rank;
	public GameObject m_ItemObject;
	public UILabel m_EtcSubDesc;
	public Transform m_TypeParent;

	public void SetData(NewUser newUserData, bool firstAch, bool firstBefAch)
	{
        int rankValue = newUserData.new_rank_value;
		m_Rank.text = rankValue.ToString();

		SetEtcItemDesc (Util.GetRewardType ((eRankupRewardType)newUserData.new_reward_value1), newUserData.new_reward_id1, newUserData.new_reward_number1, m_TypeParent, m_EtcSubDesc);

		// All markers are hidden first, so a reused row never keeps a state from an earlier call.
		m_Achieve.SetActive (false);
		m_AftAchieve.SetActive (false);
		m_BefAchieve.SetActive (false);

		// A rank equal to HomeLv with firstAch shows the just-achieved marker; otherwise any rank
		// at or below HomeLv shows the already-achieved marker; a higher rank shows the upcoming
		// marker only when firstBefAch is set. With HomeLv 10, rank 10 and firstAch false, the row
		// gets the already-achieved marker.
		if (rankValue == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv && firstAch) {
			m_Achieve.SetActive (true);
		} else if (rankValue <= SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv) {
			m_AftAchieve.SetActive (true);
		}else if (firstBefAch) {
			m_BefAchieve.SetActive (true);
		}
	}

	public static void SetEtcItemDesc(eRewardType itemType, int id, int count, Transform typeParent, UILabel descLabel)
	{
		// childName starts as the enum name and selects the icon child; CARDBOX and BUFF below
		// replace it or add a suffix.
		string childName = itemType.ToString ();
		string desc = null;
		string countStr = UIUtil.ConvertToNumStrWithComma(count);

		switch (itemType) {
		case eRewardType.GOLD:
            {
                desc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_Gold"), countStr);
            }
			break;
		case eRewardType.CASH:
            {
                desc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_CRY"), countStr);
            }
			break;
		case eRewardType.CARDBOX:
            {
				// Box id 914 uses a separate icon child named LCARDBOX.
				if (id == 914) {
					childName = "LCARDBOX";
				}
                desc = string.Format("{0} x{1}", SingletonBehaviour<DBManager>.Instance.GetText(string.Format("box_name_character_{0}", id)), count);
            }
			break;
		case eRewardType.ITEMBOX:
            {
				desc = string.Format("{0} x{1}", SingletonBehaviour<DBManager>.Instance.GetText(string.Format("box_name_item_{0}", id)), count);
            }
			break;

		case eRewardType.GP:
            {
                desc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_GP"), countStr);
            }
			break;
		case eRewardType.TICKET:
			desc = string.Format("{0} x{1}", SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_daily_ticket"), count);
			break;
		case eRewardType.BUFF:
			// For BUFF the buff record is fetched by the count argument, and the icon child
			// becomes BUFFEXP for EXPB buffs or BUFFGOLD otherwise.
			BuffItem buffItem = SingletonBehaviour<DBManager>.Instance.GetBuffItem (count);

			if (buffItem.buff_type == (int)eBuffType.EXPB) {
				childName += "EXP";
				desc = SingletonBehaviour<DBManager>.Instance.GetText ("ui_cashshop_vipstore_eboost");
			} else {
				childName += "GOLD";
				desc = SingletonBehaviour<DBManager>.Instance.GetText ("ui_cashshop_vipstore_gboost");
			}
			// A buff_time of 48 hours or more adds x buff_time/24 to the text; for example, 72
			// gives x3, while 47 adds nothing.
			if (buffItem.buff_time / 24 > 1)
				desc = string.Format ("{0} x{1}", desc, buffItem.buff_time / 24f);
			break;
		}

		// Types not handled in the switch leave desc null, and then neither the icons nor the
		// label change; otherwise typeParent must contain a child named childName.
		if (desc != null) {
			for (int i = 0; i < typeParent.childCount; i++) {
				typeParent.GetChild(i).gameObject.SetActive(false);
			}
			typeParent.Find ((childName)).gameObject.SetActive (true);
			descLabel.text = desc;
		}
	}
}

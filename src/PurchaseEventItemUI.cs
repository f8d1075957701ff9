/*
 * Fills the purchase-event banner with one or two rewards and a sentence that describes them.
 * SetData picks the single or dual layout from the second type, builds each reward's text through
 * GetItemDesc and hands it to the matching PurchaseEventItem. It then chooses a localized template
 * by layout, by first purchase and by maxCount. GetItemDesc turns a type, id and count into
 * display text from the DBManager text table.
 */
using UnityEngine;

public class PurchaseEventItemUI : MonoBehaviour
{
	public GameObject m_SinglePurcEvent;
	public GameObject m_DualPurcEvent;
	public UILabel m_PurcEventDesc;
	public PurchaseEventItem[] m_Items;

	public void SetData(int[] types, int[] ids, int[] counts, bool first, int unitPoint = 0, int maxCount = 0)
	{
        // The layout is decided only from types[1], so types must hold at least two entries; a
        // NONE second slot means a single-reward banner.
        bool isSingle = types[1] == (int)ePurchaseEventItemType.NONE;
		m_SinglePurcEvent.SetActive (isSingle);
		m_DualPurcEvent.SetActive (!isSingle);

		string[] itemDescs = new string[2];

		// type이 None인게 나올때까지 돌림. 아이템은 항상 1 or 2개
		for (int i = 0; i < types.Length; i++) {
			// A type value of 0 ends the walk, so for a single reward only itemDescs[0] is filled
			// and itemDescs[1] stays null.
			if (types [i] == 0)
				break;
			itemDescs [i] = GetItemDesc ((ePurchaseEventItemType)types [i], ids [i], counts [i]);
			// The single layout uses m_Items[0]; the dual layout skips it and uses m_Items[1] and
			// m_Items[2], so m_Items needs at least three entries for dual events.
			m_Items [i + (isSingle ? 0 : 1)].SetData ((ePurchaseEventItemType)types [i], ids [i], itemDescs [i]);
		}

		string pExDesc = string.Empty;

		if (isSingle) {
			// A first purchase uses its own template with only the reward text; otherwise
			// unitPoint is shown with comma grouping.
			if (first) {
                pExDesc = string.Format (SingletonBehaviour<DBManager>.Instance.GetText ("ui_store_purchase_event_first_info"), itemDescs [0]);
			}
			else 
            {
                // maxCount of 1 selects the renewal template, which omits the count; any other
                // value, including the default 0, is passed as the last format argument.
                if (maxCount == 1)
                {
                    pExDesc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_arccue_renewal_info"), UIUtil.ConvertToNumStrWithComma(unitPoint), itemDescs[0]);
				}
				else
                {
                    pExDesc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_arccue_info"), UIUtil.ConvertToNumStrWithComma(unitPoint), itemDescs[0], maxCount);
				}
			}
		} else {
			if (first) {
                pExDesc = string.Format (SingletonBehaviour<DBManager>.Instance.GetText ("ui_store_purchase_event_first_info2"), itemDescs [0], itemDescs [1]);
			}
			else 
            {
                if (maxCount == 1)
                {
                    pExDesc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_arccue_renewal_info1"), UIUtil.ConvertToNumStrWithComma(unitPoint), itemDescs[0], itemDescs[1]);
				}
				else
                {
                    pExDesc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_arccue_info2"), UIUtil.ConvertToNumStrWithComma(unitPoint), itemDescs[0], itemDescs[1], maxCount);
				}
			}
		}

		m_PurcEventDesc.text = pExDesc;
	}

	/// <summary>
	/// Types not handled in the switch leave desc null, and that null is returned.
	/// </summary>
	string GetItemDesc (ePurchaseEventItemType itemType, int id, int count)
	{		
		string desc = null;
		string countStr = UIUtil.ConvertToNumStrWithComma(count);

		switch (itemType) {
        case ePurchaseEventItemType.GOLD:
            {
                desc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_Gold"), countStr);
            }
            break;
		case ePurchaseEventItemType.CRY:
            {
                desc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_CRY"), countStr);
            }
			break;
		case ePurchaseEventItemType.RCARD:
            {
                desc = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("box_name_character_{0}", id));
				// Box and card names get an "xN" suffix only when count exceeds 1, while TICKET
				// always shows it and uses the raw count without comma grouping.
				if(count > 1)
					desc = string.Format("{0} x{1}", desc, count);
            }
			break;
		case ePurchaseEventItemType.RSTONE:
            {
                desc = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("box_name_item_{0}", id));
				if(count > 1)
					desc = string.Format("{0} x{1}", desc, count);
            }
			break;
		case ePurchaseEventItemType.ST:
			desc = string.Format("ST{0}", countStr);
			break;
        case ePurchaseEventItemType.GP:
            {
                desc = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_GP"), countStr);
            }
            break;
		case ePurchaseEventItemType.BP:
			desc = string.Format("BP{0}", countStr);
			break;
		case ePurchaseEventItemType.TICKET:
			desc = string.Format("{0} x{1}", SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_daily_ticket"), count);
			break;
		case ePurchaseEventItemType.BUFF:
			// The buff record is read by id; an EXPB buff uses the experience-boost text and every
			// other buff type uses the gold-boost text.
			BuffItem buffItem = SingletonBehaviour<DBManager>.Instance.GetBuffItem (id);

			if (buffItem.buff_type == (int)eBuffType.EXPB) {								
				desc = SingletonBehaviour<DBManager>.Instance.GetText ("ui_cashshop_vipstore_eboost");
			} else
				desc = SingletonBehaviour<DBManager>.Instance.GetText ("ui_cashshop_vipstore_gboost");
			// Integer division decides whether a suffix appears and float division prints it:
			// buff_time 36 gives 1, so no suffix; 60 gives 2, so the text ends in x2.5.
			if (buffItem.buff_time / 24 > 1)
				desc = string.Format ("{0} x{1}", desc, buffItem.buff_time / 24f);
			break;
		case ePurchaseEventItemType.CARD:
            {
				desc = SingletonBehaviour<DBManager>.Instance.GetText (SingletonBehaviour<DBManager>.Instance.GetCharacter (id).Ch_Name_ID);
                if(count > 1)
					desc = string.Format("{0} x{1}", desc, count);
            }
			break;
		}
		
		return desc;
	}
}

/*
 * Renders one row of the history list as a title label and a date label. SetHistoryItem builds the
 * title with GetHistoryTitle, which casts the stored type to eHISTORY, treats value as a character
 * or match ID, looks that up in DBManager and fills a localized format string. The date integer is
 * formatted by Util.GetDateByInt with "/" as the separator. SetNoHistoryItem blanks both labels
 * for slots past the end of the data.
 */
using UnityEngine;

public class ProfileHistoryItem : MonoBehaviour
{
    public UILabel LabelTitle;
    public UILabel LabelDate;

    public void SetHistoryItem(ushort type, long value, int date)
    {
        LabelTitle.text = GetHistoryTitle(type, value);
        LabelDate.text = Util.GetDateByInt(date, "/");
    }

    public void SetNoHistoryItem()
    {
        LabelTitle.text = string.Empty;
        LabelDate.text = string.Empty;
    }

    string GetHistoryTitle(ushort type, long value)
    {
        // Stays empty for any type not handled by the switch below, so such entries show a blank
        // title.
        string strReturn = string.Empty;

        switch((eHISTORY)type)
        {
            case eHISTORY.CARD:
            {
                Character chInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter((int)value);
                // If no character has this ID, the title stays empty instead of being formatted.
                if(chInfo == null) break;

                string strEvol = GetCardValueName(chInfo.Ch_Value);
                string strName = SingletonBehaviour<DBManager>.Instance.GetText(chInfo.Ch_Name_ID_Symbol);
                string strStep = GetEvolutionCardStepString(chInfo.GetCurEvolStep(true));

                // The "history_card" format receives, in order, the rarity name, the character
                // name and the evolution step text.
                strReturn = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("history_card"), strEvol, strName, strStep);
            }
            break;

            case eHISTORY.RAID_LV50:
            {
                Match match_info = SingletonBehaviour<DBManager>.Instance.GetGameMatch((int)value);
                string match_name = SingletonBehaviour<DBManager>.Instance.GetText(match_info.match_na_id_Symbol);
                // The three raid cases share the "history_raid" format and differ only in the
                // level number passed as its second argument.
                int lv = 50;

                strReturn = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("history_raid"), match_name, lv);
            }
            break;

            case eHISTORY.SMATCH:
            {
                Match match_info = SingletonBehaviour<DBManager>.Instance.GetGameMatch((int)value);
                string match_name = SingletonBehaviour<DBManager>.Instance.GetText(match_info.match_na_id_Symbol);

                // Unlike the raid format, "history_smatch" receives only the match name.
                strReturn = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("history_smatch"), match_name);
            }
            break;

            case eHISTORY.RAID_LV100:
            {
                Match match_info = SingletonBehaviour<DBManager>.Instance.GetGameMatch((int)value);
                string match_name = SingletonBehaviour<DBManager>.Instance.GetText(match_info.match_na_id_Symbol);
                int lv = 100;

                strReturn = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("history_raid"), match_name, lv);
            }
            break;

            case eHISTORY.RAID_LV150:
            {
                Match match_info = SingletonBehaviour<DBManager>.Instance.GetGameMatch((int)value);
                string match_name = SingletonBehaviour<DBManager>.Instance.GetText(match_info.match_na_id_Symbol);
                int lv = 150;

                strReturn = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("history_raid"), match_name, lv);
            }
            break;
        }

        return strReturn;
    }

    string GetCardValueName(int CardValue)
    {
        // Only rarity values 5, 6 and 7 have text. Any other value yields an empty string, so that
        // placeholder in the card title renders blank.
        switch(CardValue)
        {
            case 5:
                return SingletonBehaviour<DBManager>.Instance.GetText("card_rare5");
            case 6:
                return SingletonBehaviour<DBManager>.Instance.GetText("card_rare6");
            case 7:
                return SingletonBehaviour<DBManager>.Instance.GetText("card_rare7");
            default:
                return string.Empty;
        }
    }

    string GetEvolutionCardStepString(int nStep)
    {
        // Steps 0, 1 and 2 map to the normal, arousal and final arousal texts. Any other step
        // yields an empty string.
        switch(nStep)
        {
            case 0:
                return SingletonBehaviour<DBManager>.Instance.GetText("history_normal");

            case 1:
                return SingletonBehaviour<DBManager>.Instance.GetText("history_arousal");

            case 2:
                return SingletonBehaviour<DBManager>.Instance.GetText("history_finality_arousal");

            default:
                return string.Empty;
        }
    }
}

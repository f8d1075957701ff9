/*
 * Turns one server club history record into a display line. Type codes of 1000 and up are item
 * gains and 100 to 999 are character gains; for both, the offset picks the "ch_chat_gain_" text,
 * and the record's parameter is looked up as an item or character id. Smaller codes select a fixed
 * club event text. The parameterless constructor sets Sid to -1, which ClubHistoryListItem treats
 * as the end row rather than a normal entry.
 */
using UnityEngine;

public class ClubHistory
{
    #region Properties
    public long Sid { get; set; }
    public string Nickname { get; set; }
    public ushort HisType { get; set; }
    public int HisParam { get; set; }
    public string CreateDate { get; set; }
    public eBBSListType ListType { get; set; }
    public string Message { get; set; }
    public bool HasMore { get; set; }
    #endregion

    #region Methods
    public ClubHistory()
    {
        // -1 marks the end row; ClubHistoryListItem shows this row's Message in its "more" layout.
        Sid = -1;
    }

    public ClubHistory(Club_History his)
    {
        Sid = his.club_history_sid;
        Nickname = Util.GetStringTrimNull(his.nickname);
        HisType = his.his_type;
        HisParam = his.his_param;
        CreateDate = Util.GetStringTrimNull(his.create_date);

        if (HisType >= 1000)
        {
            // 아이템 획득
            int gainType = HisType - 1000;
            string format = DBManager.Instance.GetText("ch_chat_gain_" + gainType);
            Item item = DBManager.Instance.GetItem(HisParam);
            if (item == null)
                return;

            Color color = ResourceManager.Instance.GetElementColor(item.It_Element);
            // The colour code of the item's element comes first, then the grade text, a space and
            // the name; the closing [-] ends the coloured span.
            string itemName = string.Format("{2}{0} {1}[-]",
                string.Format(DBManager.Instance.GetText("Gacha_info_grade"), item.It_Value),
                DBManager.Instance.GetText(item.It_na_id),
                UIUtil.GetEncodeColor(color));
            // The gain text gets the nickname as {0} and the coloured name as {1}.
            Message = string.Format(format, Nickname, itemName);
        }
        else if (HisType >= 100)
        {
            // 캐릭터 획득
            int gainType = HisType - 100;
            string format = DBManager.Instance.GetText("ch_chat_gain_" + gainType);
            Character character = DBManager.Instance.GetCharacter(HisParam);
            if (character == null)
                return;

            Color color = ResourceManager.Instance.GetElementColor(character.Ch_Element);
            string charName = string.Format("{2}{0} {1}[-]",
                string.Format(DBManager.Instance.GetText("Gacha_info_grade"), character.Ch_Value),
                DBManager.Instance.GetText(character.Ch_Name_ID_Symbol),
                UIUtil.GetEncodeColor(color));
            Message = string.Format(format, Nickname, charName);
        }
        else
        {
            string textKey = string.Empty;
            // Only codes 11 to 16 set a key; the chosen text gets the nickname as its {0}.
            switch (HisType)
            {
                case 11: textKey = "ui_club_history_join_notice"; break;
                case 12: textKey = "ui_club_history_ban_notice"; break;
                case 13: textKey = "ui_club_history_master_change"; break;
                case 14: textKey = "ui_club_history_out_notice"; break;
                case 15: textKey = "ui_club_history_change_notice"; break;
                case 16: textKey = "ui_club_mandate_disconnect_content"; break;
            }
            Message = string.Format(DBManager.Instance.GetText(textKey), Nickname);
        }
    }
    #endregion
}

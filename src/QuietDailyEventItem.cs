/*
 * Draws one day cell of the quiet-daily login reward calendar. SetEventItem fills the day number,
 * the reward text and its colour, and the icon from a ReturnUser entry. It also marks every day up
 * to today as received and highlights today's cell. GetTypeValue and GetTypeSpriteName map the
 * reward type to text and to a sprite name. EnableByButtonClick later removes today's highlight
 * and turns off its switch component.
 */
using UnityEngine;

public class QuietDailyEventItem : MonoBehaviour {

    public UISprite SprLabel;
    public UILabel LabelDay;
    public UILabel LabelValue;
    public UISprite SprType;
    public UISprite SprTodayFrame;

    public Transform ParentCheck;

    public CSwitchOnOff2 Switchonoff;

    public void SetEventItem(int nTodayIndex, ReturnUser ReturnUserData, bool bToday)
    {
        LabelDay.text = ReturnUserData.Index.ToString();
        LabelValue.text = GetTypeValue(ReturnUserData);
        LabelValue.color = Singleton<ResourceManager>.Instance.GetRewardColor(ReturnUserData.Content);

        // Box rewards get an outline in the reward's outline colour; for other types the label's
        // effect settings are not changed here.
        if (ReturnUserData.Content == eMissionRewardType.ITEMBOX || ReturnUserData.Content == eMissionRewardType.CARDBOX)
        {
            LabelValue.effectStyle = UILabel.Effect.Outline;
            LabelValue.effectColor = Singleton<ResourceManager>.Instance.GetRewardOutLineColor(ReturnUserData.Content);
        }

        // Index is 1-based and nTodayIndex is 0-based: with nTodayIndex 2, days 1 to 3 count as
        // received and day 4 does not.
        bool bCheck = nTodayIndex >= ReturnUserData.Index - 1 ? true : false;

        SprType.spriteName = GetTypeSpriteName(ReturnUserData);
        // The sprite is first scaled to its native size; card and box rewards then override that
        // with a fixed 79 by 79.
        Singleton<ResourceManager>.Instance.SetSpriteOriginScale(SprType);
        if (ReturnUserData.Content == eMissionRewardType.CARD)
        {
            // For cards the sprite name is empty, so the character thumbnail supplies the image,
            // and it is moved 0.1 along z.
            Character targetChar = SingletonBehaviour<DBManager>.Instance.GetCharacter(ReturnUserData.Value);
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprType, targetChar, 0, false);
            SprType.transform.localPosition += (Vector3.forward * 0.1f);
            SprType.transform.localScale = new Vector3(79f, 79f, 1f);
        }

        if (ReturnUserData.Content == eMissionRewardType.ITEMBOX || ReturnUserData.Content == eMissionRewardType.CARDBOX)
        {
            SprType.transform.localScale = new Vector3(79f, 79f, 1f);
        }
        ParentCheck.gameObject.SetActive(bCheck);
        SprTodayFrame.gameObject.SetActive(bToday);
        // Received days are drawn at half alpha on both the label sprite and the day number.
        SprLabel.alpha = bCheck ? 0.5f : 1f;
        LabelDay.alpha = bCheck ? 0.5f : 1f;

        //예외 처리
        if (bToday)
        {
            Switchonoff.enabled = true;
        }
    }

    /// <summary>
    /// The popup calls this for every cell after the reward button is clicked, which removes
    /// today's highlight.
    /// </summary>
    public void EnableByButtonClick()
    {
        Switchonoff.enabled = false;
        SprTodayFrame.gameObject.SetActive(false);
    }

    string GetTypeValue(Dailyevent DailyEventData)
    {
        switch (DailyEventData.Content)
        {
            // BP and EXP rewards show no text, and unlisted types also return an empty string.
            case eMissionRewardType.BP:
            case eMissionRewardType.EXP:
                return string.Empty;
            case eMissionRewardType.CRY:
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_CRY"), DailyEventData.Value);
            case eMissionRewardType.FP:
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_FP"), DailyEventData.Value);
            case eMissionRewardType.GOLD:
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_Gold"), DailyEventData.Value);
            case eMissionRewardType.GP:
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_GP"), DailyEventData.Value);
            case eMissionRewardType.CARD:
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_CARD"), SingletonBehaviour<DBManager>.Instance.GetText(SingletonBehaviour<DBManager>.Instance.GetCharacter(DailyEventData.Value).Ch_Name_ID_Symbol));
 
            case eMissionRewardType.CARDBOX:
                // When the box id has no record, a generic random-box text formatted with 0 is
                // shown instead of a box name.
                Box cardBox = SingletonBehaviour<DBManager>.Instance.GetBox(DailyEventData.Value);
                if (cardBox != null)
                    return SingletonBehaviour<DBManager>.Instance.GetText(string.Format("box_name_character_{0}", cardBox.Box_id));

                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_player_singular"), 0);
            case eMissionRewardType.ITEMBOX:
                Boxitem itemBox = SingletonBehaviour<DBManager>.Instance.GetBoxItem(DailyEventData.Value);
                if (itemBox != null)
                    return SingletonBehaviour<DBManager>.Instance.GetText(string.Format("box_name_item_{0}", itemBox.Box_id));
                else
                    return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_spirit_singular"), 0);
            default:
                return string.Empty;
        }
    }

    string GetTypeSpriteName(Dailyevent DailyEventData)
    {
        // An empty name is returned for BP, CARD, EXP and unlisted types; for cards, SetEventItem
        // replaces the image with a thumbnail.
        switch (DailyEventData.Content)
        {
            case eMissionRewardType.BP:
            case eMissionRewardType.CARD:
            case eMissionRewardType.EXP:
                return string.Empty;
            case eMissionRewardType.CRY:
                return "crystal_icon_m2";
            case eMissionRewardType.FP:
                return "friendShip_icon_s";
            case eMissionRewardType.GOLD:
                return "MissonReward_txt_gold";
            case eMissionRewardType.GP:
                return "honor_icon_s";
            case eMissionRewardType.CARDBOX:
                return "randomBox_card";
            case eMissionRewardType.ITEMBOX:
                return "randomBox_stone";
            default:
                return string.Empty;
        }
    }
}

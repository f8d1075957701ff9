/*
 * Fills one day's slot in the daily login reward grid from a Dailyevent row. It writes the day
 * number, a localized reward text coloured by reward type, and an icon chosen per reward type;
 * card rewards are drawn as a character thumbnail instead. SetEventItem marks days already reached
 * with a check and a mask, and gives today's slot a frame, alpha and scale tweens and an enabled
 * switch component. EnableByButtonClick later stops those effects. GetTypeValue and
 * GetTypeSpriteName are parallel switches over the same reward types, one for text and one for the
 * sprite.
 */
using UnityEngine;

public class DailyEventItem : MonoBehaviour
{
    public UILabel LabelDay;
    public UILabel LabelValue;
    public UISprite SprType;
    public UISprite SprMask;
    public UISprite SprTodayFrame;
    public Transform ParentCheck;
    public TweenAlpha TwAlpha;
    public TweenScale TwScale;
    public CSwitchOnOff2 Switchonoff;

    public void SetEventItem( int nTodayIndex, Dailyevent DailyEventData, bool bToday )
    {
        LabelDay.text = DailyEventData.Index.ToString();
        LabelValue.text = GetTypeValue(DailyEventData);
        LabelValue.color = Singleton<ResourceManager>.Instance.GetRewardColor( DailyEventData.Content );

        if( DailyEventData.Content == eMissionRewardType.ITEMBOX || DailyEventData.Content == eMissionRewardType.CARDBOX )
        {
            LabelValue.effectStyle = UILabel.Effect.Outline;
            LabelValue.effectColor = Singleton<ResourceManager>.Instance.GetRewardOutLineColor( DailyEventData.Content );
        }

        // Index is 1-based while nTodayIndex is 0-based (the popup passes DailyLogin - 1). For
        // example, with nTodayIndex 2, day 3 gives 2 >= 2 and is checked, but day 4 gives 2 >= 3
        // and is not. Today's own slot is therefore always checked.
        bool bCheck = nTodayIndex >= DailyEventData.Index - 1 ? true : false;
        SprType.spriteName = GetTypeSpriteName( DailyEventData );

        // Native sprite scale is applied first, so the fixed 79 scale set below for cards and
        // boxes overrides it.
        Singleton<ResourceManager>.Instance.SetSpriteOriginScale( SprType );

        // For cards GetTypeSpriteName returns an empty name, and the thumbnail call supplies the
        // actual sprite. The icon is moved 0.1 along z and forced to 79 x 79.
        if (DailyEventData.Content == eMissionRewardType.CARD)
        {
            Character CharData = SingletonBehaviour<DBManager>.Instance.GetCharacter( DailyEventData.Value );
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprType, CharData, 0, false);

            SprType.transform.localPosition += Vector3.forward * 0.1f;
            SprType.transform.localScale = new Vector3(79f, 79f, 1f);
        }

        if (DailyEventData.Content == eMissionRewardType.ITEMBOX || DailyEventData.Content == eMissionRewardType.CARDBOX)
        {
            SprType.transform.localScale = new Vector3(79f, 79f, 1f);
        }

        ParentCheck.gameObject.SetActive( bCheck );
        SprMask.gameObject.SetActive( bCheck );
        SprTodayFrame.gameObject.SetActive( bToday );

        if( bToday )
        {
            TwAlpha.enabled = true;
            TwScale.enabled = true;
            Switchonoff.enabled = true;
            // Today counts as checked, but its mask is hidden again so the reward stays visible
            // under the highlight.
            SprMask.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Only stops the today highlight. The check mark and mask from SetEventItem stay as they were.
    /// </summary>
    public void EnableByButtonClick()
    {
        TwAlpha.enabled = false;
        TwScale.enabled = false;
        Switchonoff.enabled = false;
        SprTodayFrame.gameObject.SetActive( false );
    }

    private string GetTypeValue( Dailyevent DailyEventData )
    {
		// BP and EXP rewards show no text. Numeric rewards insert Value into a localized template.
		switch( (eMissionRewardType)DailyEventData.Content )
        {
		case eMissionRewardType.BP:
        case eMissionRewardType.EXP:
            return string.Empty;
        case eMissionRewardType.CRY:
			return string.Format( SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_CRY"), DailyEventData.Value ); 
        case eMissionRewardType.FP:
			return string.Format( SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_FP"), DailyEventData.Value );
        case eMissionRewardType.GOLD:
			return string.Format( SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_Gold"), DailyEventData.Value);
        case eMissionRewardType.GP:
			return string.Format( SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_GP"), DailyEventData.Value);
        case eMissionRewardType.CARD:
            Character CharData = SingletonBehaviour<DBManager>.Instance.GetCharacter( DailyEventData.Value );
			// GetCharacter's result is used without a null test, so the card's Value must match a
			// character row.
			return string.Format( SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_CARD"), SingletonBehaviour<DBManager>.Instance.GetText( CharData.Ch_Name_ID_Symbol ) );
        case eMissionRewardType.CARDBOX:
            Box CharBox = SingletonBehaviour<DBManager>.Instance.GetBox( DailyEventData.Value );
            // If no box row is found, the generic random-box text is formatted with 0.
            if (CharBox != null)
            {
				return SingletonBehaviour<DBManager>.Instance.GetText( "box_name_character_" + CharBox.Box_id ) ;
			}
            else
            {
				return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_player_singular"), 0);
			}
        case eMissionRewardType.ITEMBOX:
            Boxitem Item = SingletonBehaviour<DBManager>.Instance.GetBoxItem( DailyEventData.Value );
            if ( Item != null )
            {
                return SingletonBehaviour<DBManager>.Instance.GetText( "box_name_item_" + Item.Box_id ) ;
			}
            else
            {
                return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_spirit_singular"), 0);
            }
        default:
            return string.Empty;
        }
    }


	private string GetTypeSpriteName( Dailyevent DailyEventData )
	{
		// CARD maps to an empty name because SetEventItem draws the thumbnail itself.
		switch( (eMissionRewardType)DailyEventData.Content )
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

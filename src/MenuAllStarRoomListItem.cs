/*
 * Draws one all-star room row. Init maps the server room status to a RoomState, and that state
 * picks the name colour, the background sprite and which child under m_StateCtrlsObj is shown. It
 * also fills the join-slot markers up to join_count and, for a room the player has joined, shows
 * the player's card thumbnail. Clicks pass this item to the current game list when that list is an
 * all-star list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuAllStarRoomListItem : MonoBehaviour
{
    /// <summary>
    /// Values 2 to 4 match room_status codes directly; 0 and 1 are derived from my_join_status
    /// instead.
    /// </summary>
    public enum RoomState : byte
    {
        NONE_JOIN = 0,      // 참여전.
        JOIN_COMPLETE = 1,  // 빈스파링 참가.
        WIN = 2,            // 승리.
        LOSE = 3,           // 패배.
        CANCEL = 4,         // 취소
    }

    public UISprite m_Background;
    public List<UISprite> m_JoinSlots;
    public UILabel m_NameLabel;
    public GameObject m_StateCtrlsObj;

    public RoomState CurState { get; private set; }
    public BasicAllStarRoomInfo RoomInfo { get; private set; }

    public UISprite    m_CardImg;

    private Color
        m_NormalNameColor   = new Color(205 / 255.0f, 245 / 255.0f, 049 / 255.0f, 1),
        m_CancelNameColor   = new Color(254 / 255.0f, 144 / 255.0f, 032 / 255.0f, 1);

    public void Init(BasicAllStarRoomInfo roomInfo)
    {
        RoomInfo = roomInfo;

        switch (roomInfo.room_status)
        {
            case 2: CurState = RoomState.WIN; break;
            case 3: CurState = RoomState.LOSE; break;
            case 4: CurState = RoomState.CANCEL; break;
            // Any other status becomes NONE_JOIN if my_join_status is 0, and JOIN_COMPLETE
            // otherwise.
            default: CurState = roomInfo.my_join_status == 0 ? RoomState.NONE_JOIN : RoomState.JOIN_COMPLETE; break;
        }

        // 방이름 대신 경기명.
        Match gameMatch = DBManager.Instance.GetGameMatch(roomInfo.match_id);
        // If no match is found, the label keeps its previous text.
        if (gameMatch != null)
        {
            m_NameLabel.text = DBManager.Instance.GetText(gameMatch.match_na_id_Symbol);
        }
        m_NameLabel.color = CurState == RoomState.CANCEL ? m_CancelNameColor : m_NormalNameColor;

        m_Background.spriteName = GetBackgroundSprName(CurState);

        int joinCount = 0;
        foreach (UISprite joinSlot in m_JoinSlots)
        {
            // Slots fill in list order; with join_count 2 and four slots, the first two get the
            // filled point sprite.
            joinSlot.spriteName = joinCount++ < roomInfo.join_count ? "global_list_point" : "global_list_pointBg";
        }

        Transform stateCtrlsTrans = m_StateCtrlsObj.transform;
        GameObject showStateCtrlsObj = null;
        for (int i = 0; i < stateCtrlsTrans.childCount; i++)
        {
            Transform child = stateCtrlsTrans.GetChild(i);

            // A state child is shown only when its name equals the enum member's name, e.g. "WIN".
            bool showing = child.name == CurState.ToString();

            child.gameObject.SetActive(showing);

            if (showing)
            {
                showStateCtrlsObj = child.gameObject;
            }
        }

        if (showStateCtrlsObj != null)
        {
            var twAlphas = showStateCtrlsObj.GetComponentsInChildren<TweenAlpha>();
            foreach (var twAlpha in twAlphas)
            {
                // Play followed by Reset restarts each fade from its beginning.
                twAlpha.Play(true);
                twAlpha.Reset();
            }

            if(CurState == RoomState.JOIN_COMPLETE)
            {
                // The thumbnail is set only when a matching state child was found.
                ResourceManager.Instance.SetCharThumbnailImgSpr(m_CardImg, DBManager.Instance.GetCharacter(roomInfo.my_card_id), 0, true);
            }
        }
    }

    string GetBackgroundSprName(RoomState state)
    {
        switch (state)
        {
            case RoomState.NONE_JOIN: return "global_list2-1";
            case RoomState.JOIN_COMPLETE:
            case RoomState.CANCEL: return "global_list2-3";
            case RoomState.WIN: return "global_list2-4";
            case RoomState.LOSE: return "global_list2-2";
        }

        // Returned for a value outside the enum.
        return null;
    }

    void ItemClick()
    {
        // The as-cast yields null for any other list type, and the click is then ignored.
        GameListALLSTAR curGameList = MenuMain.instance.CurGameList as GameListALLSTAR;
        if (curGameList != null)
            curGameList.ItemClick(this);
    }
}

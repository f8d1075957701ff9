/*
 * Fills a gacha odds popup with four rarity sections and stacks them vertically. Open activates
 * the popup, resets the scroll view, and fetches from DBManager a special-card list plus 5-, 4-
 * and 3-star tables for the given list and box index. PrintSpecial shows the special cards as
 * thumbnails in numbered slots. Print writes each star table as coloured text lines and leaves out
 * any card whose Ch_ID is in the special list. Sort then places each lower section under the one
 * above, and a widget collider is added to the scroll contents last.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;

/// <summary>
/// 친구 목록 뽑기표 팝업
/// </summary>
public class MsgBoxFriendCardList : MonoBehaviour
{
    #region 변수 선언

    #region UI 오브젝트

    /** 특별 레어 리스트 */
    public GameObject m_ContentSpecialObj;

    /** 5성 레어 리스트 */
    public GameObject m_Content5StarObj;

    /** 4성 레어 리스트 */
    public GameObject m_Content4StarObj;

    /** 3성 레어 리스트 */
    public GameObject m_Content3StarObj;

    /** 스크롤 판넬 */
    public UIDraggablePanel m_ScrollPanel;

    /** 스크롤 판넬 컨텐츠 */
    public UIDragPanelContents m_Contents;

    #endregion // UI 오브젝트

    #region 상수

    /** 항목간 간격 */
    private const float GapContents = 27.0f;

    /** 상단 여백 */
    private const float GapTopSpace = 21.0f;

    #endregion // 상수

    #endregion // 변수 선언

    #region UI 이벤트

    /// <summary>
    /// 오픈
    /// </summary>
    /// <param name="listInfo"></param>
    /// <param name="boxIdx"></param>
    public void Open(DrawList listInfo, int boxIdx)
    {
        // 구현부

        gameObject.SetActive(true);

        // Returns the scroll view to its origin, so each opening starts from the same place
        // instead of where the previous view was left.
        m_ScrollPanel.ResetPositionOrigin();

        // This list is used only to leave special cards out of the three star sections below; the
        // special section gets its own fetch.
        List<Character> ListStarSpecial = SingletonBehaviour<DBManager>.Instance.GetGachaTableFriendSpecial(listInfo, boxIdx);

        PrintSpecial(m_ContentSpecialObj, new Symbol("ui_gacha_material_list_special"), SingletonBehaviour<DBManager>.Instance.GetGachaTableFriendSpecial(listInfo, boxIdx));
        Print(m_Content5StarObj, new Symbol("ui_gacha_material_list_1"), SingletonBehaviour<DBManager>.Instance.GetGachaTable(listInfo, boxIdx, 5, false), ListStarSpecial);
        Print(m_Content4StarObj, new Symbol("ui_gacha_material_list_2"), SingletonBehaviour<DBManager>.Instance.GetGachaTable(listInfo, boxIdx, 4, false), ListStarSpecial);
        Print(m_Content3StarObj, new Symbol("ui_gacha_material_list_3"), SingletonBehaviour<DBManager>.Instance.GetGachaTable(listInfo, boxIdx, 3, false), ListStarSpecial);
        
        // Order matters: the 4-star section is moved first, so the 3-star section is then placed
        // against its new position. The special and 5-star sections keep their scene positions.
        Sort(m_Content5StarObj, m_Content4StarObj);
        Sort(m_Content4StarObj, m_Content3StarObj);

        // Added after every section is filled and positioned, so the collider is built from the
        // final widgets.
        NGUITools.AddWidgetCollider(m_Contents.gameObject);
    }

    private void PrintSpecial(GameObject contentObj, Symbol titleTxtId, List<Character> dropCardList)
    {
        // 연결부
        Transform contentTrans = contentObj.transform;

        // 등급 설정
        UILabel titleLabel = contentTrans.Find("TitleLabel").GetComponent<UILabel>();
        titleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(titleTxtId);
        contentTrans.GetComponent<FlashColorEffect>().StartFlash();

        // Sorts in place by ascending Ch_ID, so slot 01 holds the lowest ID.
        dropCardList.Sort(SortByID);

        Transform transCharList = contentTrans.Find("Chars");
        
        // 레어 카드 설정
        for (int i = 0; i < dropCardList.Count; ++i)
        {
            // 카드 데이터
            Character charData = dropCardList[i];

            Debug.Log(string.Format("{0:d2}", i + 1));

            // 카드 항목
            Transform charInfoTrans = transCharList.Find(string.Format("{0:d2}", (i + 1)));
            // Slots are child objects named by a 1-based two-digit index, so the third card (i =
            // 2) goes into "03". The Chars object needs at least as many slots as there are
            // special cards.
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(charInfoTrans.Find("CharImg").GetComponent<UISprite>(), charData, 0);
            charInfoTrans.Find("NameLabel").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(charData.Ch_Name_ID);
            charInfoTrans.GetComponent<FlashColorEffect>().StartFlash();
        }
    }

    /// <summary>
    /// Comparison for List.Sort: negative, zero or positive as a's Ch_ID is below, equal to or
    /// above b's.
    /// </summary>
    private static int SortByID(Character a, Character b)
    {
        return a.Ch_ID.CompareTo(b.Ch_ID);
    }

    /// <summary>
    /// 출력
    /// </summary>
    /// <param name="contentObj"></param>
    /// <param name="titleTxtId"></param>
    /// <param name="dropCardList"></param>
    private void Print(GameObject contentObj, Symbol titleTxtId, List<Character> dropCardList, List<Character> specialDropCardList)
    {
        // 연결부
        Transform contentTrans = contentObj.transform;

        // 등급 설정
        UILabel titleLabel = contentTrans.Find("TitleLabel").GetComponent<UILabel>();
        titleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(titleTxtId);

        // 레어 카드 설정
        UILabel listLabel = contentTrans.Find("ListLabel").GetComponent<UILabel>();
        StringBuilder sb = new StringBuilder();

        List<int> specialCardId = new List<int>();

        int rarerity = 0;

        for (int i = 0; i < dropCardList.Count; ++i)
        {
            // 카드 데이터
            Character charData = dropCardList[i];

            bool isSpecial = false;
            // Linear scan of the special list for each card; a match skips the card, so it appears
            // only in the special section.
            for (int idx = 0; idx < specialDropCardList.Count; idx++)
            {
                if (charData.Ch_ID == specialDropCardList[idx].Ch_ID)
                {
                    isSpecial = true;
                    break;
                }
            }
            if (isSpecial)
            {
                continue;
            }
            // 문자열 추가
            if (sb.Length > 0)
            {
                // A newline goes only between entries, so the label has no trailing blank line and
                // stays empty when the table is empty or every card is skipped.
                sb.Append('\n');
            }

            rarerity = charData.Ch_Value;

            // Each line is a colour tag, the grade text formatted with Ch_Value, a [-] closing the
            // colour, the card name, then a yellow-tagged evolution note only when
            // IsEvolutionable7Star is set.
            sb.AppendFormat("{0}{1}[-] {2}[CBFE00]{3}[-]", GetColorStr(charData.Ch_Value), string.Format(SingletonBehaviour<DBManager>.Instance.GetText("Gacha_info_grade"), charData.Ch_Value), SingletonBehaviour<DBManager>.Instance.GetText(charData.Ch_Name_ID_Symbol), charData.IsEvolutionable7Star ? SingletonBehaviour<DBManager>.Instance.GetText("Gacha_info_Evol") : string.Empty);
        }
        listLabel.text = sb.ToString();
        // Hands the section's Bg sprite, the filled label and GapTopSpace to
        // UIUtil.ResizeTextBoxBg. Sort later reads this same Bg's localScale.y as the section
        // height, so it has to run after this call.
        UIUtil.ResizeTextBoxBg(contentTrans.Find("Bg").GetComponent<UISprite>(), listLabel, GapTopSpace);
    }

    /// <summary>
    /// Returns an 8-character colour tag for a rarity. Rarity 6 uses a fixed tag. Any other value
    /// looks up the text for "GachaEventredt" plus the rarity and cuts the 8 characters that start
    /// at its first '['. For example, a text containing "[ABCDEF]" yields "[ABCDEF]". That text
    /// must contain a '[' followed by at least seven more characters.
    /// </summary>
    public static string GetColorStr(int rarity)
    {
        string colorStr = string.Empty;

        switch (rarity)
        {
            case 6:
                colorStr = "[FF834D]";
                break;

            default:
                colorStr = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("GachaEventredt{0}", rarity));
                colorStr = colorStr.Substring(colorStr.IndexOf('['), 8);
                break;
        }

        return colorStr;
    }
    #endregion // UI 이벤트

    #region 내부 사용

    /// <summary>
    /// 정렬
    /// </summary>
    /// <param name="topObj"></param>
    /// <param name="bottomObj"></param>
    private void Sort(GameObject topObj, GameObject bottomObj)
    {
        // 연결부
        Transform topTrans = topObj.transform;
        Transform bottomTrans = bottomObj.transform;

        // 상단 등급 높이
        float topHeight = topTrans.Find("Bg").localScale.y;
                        
        // 하단 등급 설정
        Vector3 tempPos = bottomTrans.localPosition;
        // Places the lower section directly under the upper one. With the upper section at y = 0
        // and a Bg height of 200, the lower one goes to y = 0 - 200 - 27 = -227.
        tempPos.y = topTrans.localPosition.y - topHeight - GapContents;
        bottomTrans.localPosition = tempPos;
    }

    /// <summary>
    /// 닫기 버튼 클릭 이벤트
    /// </summary>
    private void OnClickCloseBtn()
    {
        // 구현부

        // 팝업 닫기
        gameObject.SetActive(false);
    }

    #endregion // 내부 사용
}

/*
 * Shows a card from a chat message: the name with level, the thumbnail, four stats and the
 * specialize slots. Clicking a filled slot opens a sub panel with one entry per skill level, and
 * the focused entry moves with the arrow buttons or snaps after a drag. Open(true, msg) stores the
 * card and draws everything; Open(false) closes the sub panel and hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatCardInfoPopup : MonoBehaviour 
{
    public InvenCard CardInfo { get { return m_Card; } }

    
    public UIGrid m_CurSkGrid;
    public GameObject m_BackCover;
    public UILabel m_NameLabel;
    
	public UISprite m_CardIcon;
    public BasicStatDisplayBehaviour m_POWDisplayer;
    public BasicStatDisplayBehaviour m_TECDisplayer;
    public BasicStatDisplayBehaviour m_PHYDisplayer;
    public BasicStatDisplayBehaviour m_SPDDisplayer;
    public SpecializeSlotBehaviour m_SeletedSpecializeSlot;
    public List<SpecializeSlotBehaviour> m_SpecializeSlots;
    public GameObject m_CurSkObj;
    public List<GameObject> m_LeftRightArrowObjs;    
    public UIDraggablePanel m_CurSkScrollPanel;

    GameObject m_CurSkFocusedObj;
    public List<SkillInfoBehaviour> m_CurSkInfoList;
    InvenCard m_Card;
    
    void Start() 
    {
        // Snaps the focus after the skill list is dragged.
        m_CurSkScrollPanel.onDragFinished = OnCurSkDragFinished;
    }
        
	/// <summary>
	/// A true flag needs a non-null msg, because its card is read right away.
	/// </summary>
	public void Open(bool flag, ChatMessage msg = null)
	{
        if (flag)
        {
            m_Card = msg.Card;
    
            m_BackCover.SetActive(true);
            gameObject.SetActive(true);
            
            m_NameLabel.text = string.Format("[FEF26D][{0}][-] {1}", 
                string.Format(DBManager.Instance.GetText("ui_ch_level"), this.CardInfo.Lv),
                DBManager.Instance.GetText(CardInfo.CharInfo.Ch_Name_ID_Symbol));

            ResourceManager.Instance.SetCharThumbnailImgSpr(m_CardIcon, CardInfo, false, null);

            m_POWDisplayer.Display(CardInfo.POW, CardInfo.POWPlusCnt, CardInfo, new BasicStatDisplayBehaviour.StatCalculator(NumValCalculator.CalcPOW), CardInfo.IncPOWByOutside);
            m_TECDisplayer.Display(CardInfo.TEC, CardInfo.TECPlusCnt, CardInfo, new BasicStatDisplayBehaviour.StatCalculator(NumValCalculator.CalcTEC), CardInfo.IncTECByOutside);
            m_PHYDisplayer.Display(CardInfo.PHY, CardInfo.PHYPlusCnt, CardInfo, new BasicStatDisplayBehaviour.StatCalculator(NumValCalculator.CalcPHY), CardInfo.IncPHYByOutside);
            m_SPDDisplayer.Display(CardInfo.SPD, CardInfo.SPDPlusCnt, CardInfo, new BasicStatDisplayBehaviour.StatCalculator(NumValCalculator.CalcSPD), CardInfo.IncSPDByOutside);

            for (int i = 0; i < m_SpecializeSlots.Count; ++i)
            {
                // The copy idx gives each lambda its own slot index; capturing i would leave every
                // handler with the final loop value.
                int idx = i;
                m_SpecializeSlots[i].OnClickFunc = (SpecializeSlotBehaviour slot) =>
                {
                    OnClickSpecializeSlot(slot, idx);
                };
            }

            RenderSkill();
        }
        else
        {
            OnClickSubCloseBtn();

            m_BackCover.SetActive(false);
            gameObject.SetActive(false);
        }
			
	}
    
    /// <summary>
    /// Skill entry objects must be named by their integer index, because int.Parse reads the name.
    /// Returns -1 when nothing is focused.
    /// </summary>
    int GetCurSkFocusedObjIdx()
    {
        return (m_CurSkFocusedObj != null) ? int.Parse(m_CurSkFocusedObj.name) : -1;
    }

    void OnCurSkDragFinished()
    {
        int curSelectedSkIdx = GetCurSkFocusedObjIdx();
        if (curSelectedSkIdx != -1)
        {
            // The two flags mark the first and last entry. For example, index 0 of three entries
            // passes true then false.
            m_CurSkFocusedObj = UIGridExt.Adjust(
                            m_CurSkGrid, 
                            false, 
                            new AdjustCriterionInfo(m_CurSkFocusedObj, 50f, (curSelectedSkIdx < 1), (curSelectedSkIdx + 1 >= m_CurSkInfoList.Count)), 
                            null);
        }
    }

    void RenderSkill()
    {
        var card = CardInfo;
        int i = 0;
        foreach (var skSlot in this.m_SpecializeSlots)
        {
            skSlot.SetData(card.GetSpecializedSkill(i), card.GetSpecializeLv(i), card.Lv);
            ++i;
        }

        foreach (var arrowObj in this.m_LeftRightArrowObjs)
        {
            var twComps = arrowObj.GetComponentsInChildren<UITweener>();
            foreach (var tw in twComps)
            {
                tw.Play(true);
                tw.Reset();
            }
        }        
    }

	void OnCurSkLeftClick()
    {
        int curSelectedSkIdx = GetCurSkFocusedObjIdx();
        // Moves left only from index 1 or above.
        if (curSelectedSkIdx > 0)
        {
            m_CurSkFocusedObj = m_CurSkInfoList[curSelectedSkIdx - 1].gameObject;
            UIGridExt.SetFocus(m_CurSkGrid, m_CurSkFocusedObj, true);
        }
    }

    void OnCurSkRightClick()
    {
        int curSelectedSkIdx = GetCurSkFocusedObjIdx();
        if (curSelectedSkIdx != -1)
        {
            // Moves right only while a further entry exists.
            if (curSelectedSkIdx < m_CurSkInfoList.Count - 1)
            {
                m_CurSkFocusedObj = m_CurSkInfoList[curSelectedSkIdx + 1].gameObject;
                UIGridExt.SetFocus(m_CurSkGrid, m_CurSkFocusedObj, true);
            }
        }
    }

    void OnClickSpecializeSlot(SpecializeSlotBehaviour slot, int idx)
    {
        // Empty slots are ignored.
        if (slot.SkillInfo == null)
            return;

        m_CurSkObj.SetActive(true);

        m_SeletedSpecializeSlot.SetData(CardInfo.GetSpecializedSkill(idx), CardInfo.GetSpecializeLv(idx), CardInfo.Lv);
        for (int j = 0; j < this.m_CurSkInfoList.Count; ++j)
        {
            // Every entry shows the same skill at its own level j, using the clicked slot's card
            // level.
            this.m_CurSkInfoList[j].SetSkill(slot.SkillInfo, slot.CardLv, j);
        }

        // Focus starts at the slot's skill level, so SkLv must be below the number of entries.
        m_CurSkFocusedObj = m_CurSkInfoList[slot.SkLv].gameObject;
        UIGridExt.SetFocus(m_CurSkGrid, m_CurSkFocusedObj, false);
    }

    
    void OnClickCloseBtn()
    {
		Open(false);
    }

	void OnClickSubCloseBtn()
    {
        // Closes only the skill sub panel, not the popup.
        m_CurSkObj.SetActive(false);
    }
}

/*
 * Stores one reward entry of the battle clear popup, either a card with its new flag or a spirit
 * stone, and on click opens the matching info popup through the panel manager. The click is
 * ignored unless the owning clear popup reports that an info popup may be shown.
 */
using UnityEngine;

public class BattleClearPopupBox : MonoBehaviour {
    private PopupPanelManager m_PopupPanelManager = null;
    private BattleClearPopup m_ClearPopup = null;

    private InvenCard m_InvenCard = null;
    private bool m_IsNew = false;

    private SpiritStone m_SpiritStone = null;

    public void SetClearPopupBoxCard(PopupPanelManager PopupPanel, BattleClearPopup ClearPopup, InvenCard InvenCardInfo, bool IsNew) {
        m_PopupPanelManager = PopupPanel;
        m_ClearPopup = ClearPopup;
        m_InvenCard = InvenCardInfo;
        m_IsNew = IsNew;
    }

    public void SetClearPopupBoxStone(PopupPanelManager PopupPanel, BattleClearPopup ClearPopup, SpiritStone SpiritStoneInfo) {
        m_PopupPanelManager = PopupPanel;
        m_ClearPopup = ClearPopup;
        m_SpiritStone = SpiritStoneInfo;
    }

    void BoxClick() {
        if(m_ClearPopup.IsValidInfoPopup() == false)
            return;

        // If both setters were called the card wins; with neither set, the click does nothing.
        if(m_InvenCard != null) {
            m_PopupPanelManager.CardInfoPopupObject.Open(m_InvenCard, m_IsNew, true);
        }
        else if(m_SpiritStone != null) {
            m_PopupPanelManager.StoneInfoPopup.OpenStoneInfo(m_SpiritStone);
        }
    }
}

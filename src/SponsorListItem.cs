/*
 * Shows one sponsor mission in a list. Awake caches the Normal and Select children and starts in
 * the normal state. SetSponsorListItem stores the mission id, picks a logo sprite named after it
 * and writes the name into both children's labels, so SetSelect can switch states without
 * relabeling. A click forwards the id to MenuMain's sponsor mission UI.
 */
using UnityEngine;

public class SponsorListItem : MonoBehaviour {
    Transform m_transform;
    Transform m_ParentNormal;
    Transform m_ParentSelect;
    public int m_MissionId = 0;

    void Awake() {
        m_transform = transform;
        m_ParentNormal = m_transform.Find("Normal");
        m_ParentSelect = m_transform.Find("Select");
        m_ParentNormal.gameObject.SetActive(true);
        m_ParentSelect.gameObject.SetActive(false);
    }

    public void SetSponsorListItem(SMission MissionInfo) {
        this.m_MissionId = MissionInfo.mission_id;

        UISprite LogoSprite = m_transform.Find("Logo").GetComponent<UISprite>();
        LogoSprite.spriteName = string.Format("SMission_{0}", MissionInfo.mission_id);
        UIAtlas.Sprite spriteData = LogoSprite.atlas.GetSprite(LogoSprite.spriteName);
        if(spriteData != null) {
            // Scales the logo to the sprite's inner size with depth 1; a 120 by 60 sprite gives
            // (120, 60, 1). If no sprite is found, the scale is left unchanged.
            LogoSprite.transform.localScale = Vector3.right * spriteData.inner.width + Vector3.up * spriteData.inner.height + Vector3.forward;
        }

        UILabel ClubNameText = m_ParentNormal.Find("LabelName").GetComponent<UILabel>();
        ClubNameText.text = DBManager.Instance.GetText(string.Format("ma_na_{0}", MissionInfo.mission_id));

        ClubNameText = m_ParentSelect.Find("LabelName").GetComponent<UILabel>();
        ClubNameText.text = DBManager.Instance.GetText(string.Format("ma_na_{0}", MissionInfo.mission_id));
    }

    void SponsorListItemClick() {
        MenuMain.instance.SponsorMissionObjectUI.SponsorItemClick(m_MissionId);
    }

    /// <summary>
    /// Shows exactly one of the two children, so the label visible always matches the selection.
    /// </summary>
    public void SetSelect(bool bSelect) {
        m_ParentSelect.gameObject.SetActive(bSelect);
        m_ParentNormal.gameObject.SetActive(!bSelect);
    }
}

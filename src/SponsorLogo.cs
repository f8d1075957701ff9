using UnityEngine;

/// <summary>
/// One sponsor tab of the sponsor mission popup (daily, season or challenge): the sponsor's logo
/// and name, lit while its missions are shown. A click shows that sponsor's missions.
/// </summary>
public class SponsorLogo : MonoBehaviour
{
	public UISprite m_LogoSpr;
	public UILabel m_NameLabel;
	public GameObject m_SelectObj;

	private SponsorPopup m_Popup;
	private int m_SponsorId;

	public int GetSponsorId()
	{
		return m_SponsorId;
	}

	public void SetSMissionSponsor(SponsorPopup popup, BasicSponsorMission mission, int idx)
	{
		SetSponsor(popup, mission.sponsor_id, string.Format("ma_na_{0}", mission.sponsor_id));
	}

	public void SetCMissionSponsor(SponsorPopup popup, int sponsorId, string nameTxtId)
	{
		SetSponsor(popup, sponsorId, nameTxtId);
	}

	private void SetSponsor(SponsorPopup popup, int sponsorId, string nameTxtId)
	{
		m_Popup = popup;
		m_SponsorId = sponsorId;
		m_LogoSpr.spriteName = string.Format("SMission_{0}", sponsorId);
		m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(nameTxtId);
	}

	public void EnableSponsorLogo(bool bEnable)
	{
		m_SelectObj.SetActive(bEnable);
	}

	void OnClick()
	{
		m_Popup.UpdateSponsorLogoBtn(m_SponsorId);
	}
}

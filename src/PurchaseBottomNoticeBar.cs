/*
 * Switches the purchase screen's bottom notice between a normal notice and a cooling-off notice,
 * depending on whether the language option is ko, and opens the terms page from the cooling-off
 * button.
 */
using UnityEngine;

public class PurchaseBottomNoticeBar : MonoBehaviour {

    public GameObject m_NormalNoticeObj;
    public GameObject m_CoolingoffObj;
    public GameObject m_CoolingoffBtnObj;

    public void Refresh(bool bShowBtn = true)
    {
        bool isKoreaServ = Singleton<OptionManager>.Instance.Language == eLanguage.ko;
        if(m_NormalNoticeObj != null)
            m_NormalNoticeObj.SetActive(!isKoreaServ);
        m_CoolingoffObj.SetActive(isKoreaServ);
        // The button's state is only written when the language is ko; for other languages it is
        // left as it was.
        if(isKoreaServ)
            m_CoolingoffBtnObj.SetActive(bShowBtn);
    }

    void OnClickBtn()
    {
        SingletonBehaviour<DRATADEXHubManager>.Instance.ShowUserAgreeTerms("http://terms.example/terms/policy/view/M31");
    }

}

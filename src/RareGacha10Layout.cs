/*
 * Sets the ten-pull button's look on each enable. RARE and COLOR tabs show the cash icon, normal
 * title and a price of 300 in blue, while any other tab shows the friend icon, friend title and
 * 2000 in yellow-green.
 */
using UnityEngine;

public class RareGacha10Layout : MonoBehaviour
{
    // 이 레이아웃을 사용하는 탭 종류
    public GachaSceneTab.eTabType m_TabType;

    // 일반 뽑기 용
    public GameObject m_CashIconObj;

    // 초인연용
    public GameObject m_FriendIconObj;

    // 타이틀 좌우측 장식
    public GameObject m_NormalTitleObj;
    public GameObject m_FriendTitleObj;

    public UILabel m_ValueLabel;

    void OnEnable()
    {
        // Only the On branch writes m_ValueLabel; the Off branch just hides the icon and title, so
        // the label always holds the shown layout's price and color.
        if (m_TabType == GachaSceneTab.eTabType.RARE || m_TabType == GachaSceneTab.eTabType.COLOR) {
            FriendOnOff(false);
            NormalCashOnOff(true);
            return;
        }
        else {
            NormalCashOnOff(false);
            FriendOnOff(true);
        }
    }

    /// <summary>
    /// Channels are given on a 0 to 255 scale and divided by 255, so 112 becomes about 0.44 red.
    /// </summary>
    static Color CashColor = new Color((float)112/255.0f, (float)165/255.0f, (float)254/255.0f);
    static Color FriendColor = new Color((float)203/255.0f, (float)254/255.0f, 0);
    void FriendOnOff(bool flag)
    {
        if (flag == true) {
            m_FriendIconObj.SetActive(true);
            m_FriendTitleObj.SetActive(true);
            m_ValueLabel.text = 2000.ToString();
            m_ValueLabel.color = FriendColor;
        }
        else {
            m_FriendIconObj.SetActive(false);
            m_FriendTitleObj.SetActive(false);
        }
    }

    void NormalCashOnOff(bool flag)
    {
        if (flag == true) {
            m_CashIconObj.SetActive(true);
            m_NormalTitleObj.SetActive(true);
            m_ValueLabel.text = 300.ToString();
            m_ValueLabel.color = CashColor;
        }
        else {
            m_CashIconObj.SetActive(false);
            m_NormalTitleObj.SetActive(false);

        }
    }
}

/*
 * Fills a card display with a card's frame, back, image and element icon, plus a suit when the
 * card has one. Awake caches children by name: Elements, Frame, ImgBack, ImgTexture and
 * ClubWarSuit. Awake must therefore run before SetCardInfo. SetCardInfo is a coroutine to be
 * started with StartCoroutine, and it spreads its work over three frames.
 */
#region

using UnityEngine;

#endregion

/// <summary>
/// 카드 표시용 스크립트.
/// </summary>
public class BattleEnterCard : MonoBehaviour
{
    #region Private Variables

    private Transform m_transform;
    private Transform m_Elements; //속성
    private User m_Owner;
    private UISprite m_SprFrame; //카드 프레임
    private UISprite m_SprBack; //카드 뒷판
    private UITexture m_TexCard; //카드 그림
    private Transform m_ParentClubWarSuit;

    #endregion

    private void Awake()
    {
        m_transform = transform;
        m_Elements = m_transform.Find("Elements");
        m_SprFrame = m_transform.Find("Frame").GetComponent<UISprite>();
        m_SprBack = m_transform.Find("ImgBack").GetComponent<UISprite>();
        m_TexCard = m_transform.Find("ImgTexture").GetComponent<UITexture>();
        m_ParentClubWarSuit = m_transform.Find("ClubWarSuit");
    }

    public System.Collections.IEnumerator SetCardInfo(Card CardInfo, User UserInfo)
    {
        m_Owner = UserInfo;

        // The frame, back and element icon all use only the first entry of Ch_Elements, so that
        // list must not be empty.
        string strFrameName = CardPanelManager.Instance.GetCardFrameSprName(CardInfo.data.CharInfo.Ch_Elements[0]);
        m_SprFrame.spriteName = strFrameName;

        bool isSuit = CardInfo.data.SuitID != 0;
        m_ParentClubWarSuit.gameObject.SetActive(isSuit);

        if (isSuit)
        {
            m_ParentClubWarSuit.Find("Suit").GetComponent<ClubWarSuitBehaviour>()
                .SetData(SingletonBehaviour<DBManager>.Instance.GetClubWarSuit(CardInfo.data.SuitID));
        }

        string strBackName = CardPanelManager.Instance.GetCardBackSprName(CardInfo.data.CharInfo.Ch_Elements[0]);

        // A Ch_Value of 5 or more appends 2 to the back sprite name, and anything lower appends 1.
        if (CardInfo.data.CharInfo.Ch_Value >= 5)
            m_SprBack.spriteName = strBackName + 2; //카드 등급 SS
        else
            m_SprBack.spriteName = strBackName + 1; //카드 등급 일반

        yield return null;

        string CardName = Singleton<ResourceManager>.Instance.GetCardImageCSName(CardInfo.data);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_TexCard.gameObject, CardName,
            typeof(UITexture), eASSETSHADER.NONE);

        yield return null;

        GameObject ElementObject = m_Elements.Find("Element0").Find("Icon").gameObject;
        ElementObject.GetComponent<UISprite>().spriteName =
            CardPanelManager.Instance.GetBattleElementIcon(CardInfo.data.CharInfo.Ch_Elements[0]);
    }
}

/*
 * Asks whether to go on with the chain mission already in progress or to start a new one. Open
 * stores the pending request and shows thumbnails of the current chain character and the new
 * character.
 */
using UnityEngine;

public class CharChainConfirmPopup : MonoBehaviour
{
    public UISprite m_DoingCharImg;
    public UISprite m_NewCharImg;

    public CS_CharacterChain Msg { get; private set; }

    public void Open(Character newChar, CS_CharacterChain msg)
    {
        gameObject.SetActive(true);

        Msg = msg;

        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_DoingCharImg, SingletonBehaviour<DBManager>.Instance.GetCharacter(Singleton<CharChainManager>.Instance.CurChainCharBaseID), 0);
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_NewCharImg, SingletonBehaviour<DBManager>.Instance.GetCharacter(newChar.Ch_Number), 0);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    void OnClickCloseBtn()
    {
        Close();
    }

    void OnClickDoingBtn()
    {
        // Going on reopens the card info popup on the in-progress character if that popup shows a
        // different one. It then opens the chain popup for slot CurChainPosition - 1, since
        // positions are 1-based.
        Close();

        // open newChar CardInfoPopup
        if(CardInfoPopup.Instance != null)
        {
            if (Singleton<CharChainManager>.Instance.CurChainCharBaseID != CardInfoPopup.Instance.CardInfo.CharInfo.Ch_Number)
            {
                CardInfoPopup.Instance.Open(new InvenCard(0, Singleton<CharChainManager>.Instance.CurChainCharBaseID));
            }

            // open chainPopup
            var chainItem = CardInfoPopup.Instance.m_ChainItems[Singleton<CharChainManager>.Instance.CurChainPosition - 1];
            CardInfoPopup.Instance.m_CharChainPopup.Open(chainItem);
        }
    }

    void OnClickNewBtn()
    {
        // Starting anew sends the stored CS_CharacterChain request unchanged.
        Close();

        // send msg
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(Msg, false); 
    }
}

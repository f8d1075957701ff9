/*
 * Handles the club ball refill button. It refuses when the player already holds two or more balls
 * or it is pre-season. Otherwise it creates a yes/no popup from a prefab on first use and shows
 * the crystal price. Confirming registers for the reply and sends the purchase request. The reply
 * handler deregisters, then either stores the new counts and cash or shows a message chosen by the
 * result code.
 */
using UnityEngine;

public class ClubballRefill : MonoBehaviour
{
    public GameObject ClubballShopPopupPrefab = null;
    public Transform m_PopupParent = null;

    private MsgBoxYNBehaviour m_MsgBox = null;

    public void OnClickClubballRefill()
    {
        if (SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobe >= 2)
        {
            Debug.Log("Max");
            return;
        }

        if (Singleton<ClubManager>.Instance.IsPreSeason)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_charge_clubball_fail_title", "ui_clubwar_charge_clubball_off_fail", null, null, false);
            return;
        }

        // The popup is created once, parented under m_PopupParent at z -3, and reused on later
        // clicks.
        if (m_MsgBox == null)
        {
            GameObject go = Instantiate(ClubballShopPopupPrefab) as GameObject;
            go.transform.parent = m_PopupParent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.back * 3.0f;
            m_MsgBox = go.GetComponent<MsgBoxYNBehaviour>();
        }

        // The price is the property value times (reset count + 1); for example, a property of 50
        // after 2 resets gives 150. int.Parse throws if the property is not integer text.
        int iCrystalCount = int.Parse(SingletonBehaviour<DBManager>.Instance.GetProperty("clubwar_revision_crystal_reset")) * (SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobeResetCount + 1);
        m_MsgBox.OpenByFullStrDesc(
           SendClubballBuy,
           "ui_clubwar_charge_clubball_title",
            string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_charge_clubball_content"), iCrystalCount),
           "ui_pvp_battleball_charge_button",
           "ui_friend_no"
        );
    }

    private void SendClubballBuy()
    {
        // The receiver is registered before sending, so the reply is routed to
        // OnRecv_SC_Shop_ClubBall.
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_SHOP_CLUB_BALL, this);
        CS_Shop_ClubBall sendMsg = new CS_Shop_ClubBall();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg);
    }

    private void OnRecv_SC_Shop_ClubBall(SC_Shop_ClubBall msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_SHOP_CLUB_BALL, this);

        // Result 0 is success. Code 2 offers the cash shop, 3 shows the full message, and 11
        // reuses the off-season text of the pre-season check. Any other code shows the db error
        // text.
        if (msg.result == 0)
        {
            SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobeResetCount = msg.reset_count;
            SingletonBehaviour<PlayerAssetManager>.Instance.ClubGlobe = msg.remain;
            SingletonBehaviour<PlayerAssetManager>.Instance.Cash = msg.remain_cost;
        }
        else if (msg.result == 2)
        {
            MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash("ui_clubwar_charge_clubball_fail_title", "ui_cashshop_chrono_progress");
        }
        else if (msg.result == 3)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_charge_clubball_fail_title", "ui_clubwar_charge_clubball_full_fail", null, null, false);
        }
        else if (msg.result == 11)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_charge_clubball_fail_title", "ui_clubwar_charge_clubball_off_fail", null, null, false);
        }
        else
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_charge_clubball_fail_title", "ui_forum_error_db_error", null, null, false);
        }
    }
}

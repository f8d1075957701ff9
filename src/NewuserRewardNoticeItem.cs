using UnityEngine;

public class NewuserRewardNoticeItem : MonoBehaviour
{
    // ÀüÀåÇÏ±â
    public GameObject m_ItemObject;

    // ÃÊ·Ï»ö µðÀÚÀÎ º¸·ù
    public UILabel m_EtcSubDesc;

    // ÀÌ¹ÌÁö Parent
    public Transform m_TypeParent;

    // ¼¼ÆÃ°ªÀ» ¹Þ¾Æ °°ÀÌ ¼¼ÆÃÇÔ
    public void SetData(eRankupRewardType rewardType, int rewardId, int rewardNumber)
    {
        // The reward type is converted with Util.GetRewardType, and drawing is handed to the
        // shared RankupRewardNoticeItem helper.
        RankupRewardNoticeItem.SetEtcItemDesc(Util.GetRewardType(rewardType), rewardId, rewardNumber, m_TypeParent, m_EtcSubDesc);
    }
}   // end class NewuserRewardNoticeItem

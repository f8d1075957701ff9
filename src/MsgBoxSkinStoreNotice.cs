/// <summary>
/// Shows a shortage notice for one of two currencies: each method makes only the matching crystal
/// or dimension-stone icon visible, then opens the box with that currency's text key.
/// </summary>
public class MsgBoxSkinStoreNotice : MsgBoxYNBehaviour
{
    public UnityEngine.GameObject m_CrystalIconObj = null;
    public UnityEngine.GameObject m_DimensionStoneObj = null;

    public void OpenShortageCrystal()
    {
        m_CrystalIconObj.SetActive(true);
        m_DimensionStoneObj.SetActive(false);

        OpenShortageCashNotice(MsgBoxManager.Instance.MsgBoxYN, null, "ui_cashshop_gold_fail");
    }

    public void OpenShortageDimensionStone()
    {
        m_CrystalIconObj.SetActive(false);
        m_DimensionStoneObj.SetActive(true);

        Open(null, null, "ui_cashshop_vipsotre_error_info");
    }
}

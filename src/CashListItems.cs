/*
 * Fills the fixed array of crystal-shop rows from the database's normal purchase list, pairing row
 * i with entry i. The free-crystal button opens the offerwall with a server code of 2 for the
 * global server and 1 otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class CashListItems : MonoBehaviour
{
    public CashListItem[] m_Items;
    public GameObject m_FreeCrystalObj;

    public void Reset()
    {
        List<crystal> cashList = SingletonBehaviour<DBManager>.Instance.GetPurchaseCashNormalItems();

        // The purchase list must hold at least as many entries as there are rows.
        for (int i = 0; i < m_Items.Length; ++i)
        {
            m_Items[i].SetData(Singleton<CashPriceManager>.Instance.GetCashPriceInfo(cashList[i].Key), i);
        }

        m_FreeCrystalObj.SetActive(true);
    }

    void FreeCrystalBtnClick()
    {
        JSONObject optionObj = new JSONObject(JSONObject.Type.OBJECT);
        optionObj.AddField("server", Singleton<OptionManager>.Instance.IsGlobalServer ? 2 : 1);
        SingletonBehaviour<DRATADEXOfferwallManager>.Instance.OfferwallPlugin.showEx(optionObj.ToString());
    }

}

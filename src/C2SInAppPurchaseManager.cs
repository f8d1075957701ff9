/*
 * Runs in-app purchasing on top of the C2SInAppPlugin component: it picks a billing target, loads
 * the store's item list, runs purchases, and reports receipts to the game server. Start builds the
 * plugin and a callback object, then SelectTarget leads to TARGETING_SUCCESS, which calls
 * Initialize; that ends in GET_ITEM_LIST or a 10-second timeout, and either one sets IsInitialized
 * and runs the callback that CheckInitialized stored. A purchase goes BuyItem, then a server
 * transaction, then OnRecvTransaction, then the plugin's buy call, then BUY_SUCCESS, then
 * SendBuyItemMsg. Failures and cancels release the server transaction through CancelTransaction.
 * The last PID, receipt and signature are kept in PlayerPrefs so SendSelectedBuyItemMsg can send
 * them again later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

using DRATADEXHub2Plugin;

public class C2SInAppPurchaseManager : SingletonBehaviour<C2SInAppPurchaseManager>
{
    public C2SInAppPlugin InAppPlugin 
    {
        get;
        private set;
    }

    /// <summary>
    /// Holds the single callback object that is given both to setCallback and to iapSelectTarget,
    /// so every plugin event arrives in the nested InAppCallback class.
    /// </summary>
    private InAppCallback InAppCb 
    {
        get;
        set;
    }

    public string[] ItemPIDList 
    {
        get;
        private set;
    }

    /// <summary>
    /// Maps a crystal Key from DBManager to the store's ItemList entry. GET_ITEM_LIST fills it, and
    /// GetItemInfo reads it.
    /// </summary>
    public Dictionary<int, ItemList> ItemInfoDic 
    {
        get;
        set;
    }

    /// <summary>
    /// Set from GET_ITEM_LIST and passed back to the plugin on every iapBuyItem call.
    /// </summary>
    public string OrderKey 
    {
        get; 
        set;
    }

    public bool IsAutoVerify 
    {
        get;
        private set;
    }

    /// <summary>
    /// Kept in PlayerPrefs under a key built by OptionManager, so it outlives the session. A null
    /// value is stored as an empty string, so the getter never returns null and
    /// string.IsNullOrEmpty checks stay reliable.
    /// </summary>
    public string SelectedPID 
    {
        get { return PlayerPrefs.GetString(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SelectedPID"), string.Empty); }
        private set
        {
            if (value == null)
                value = string.Empty; 
            PlayerPrefs.SetString(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SelectedPID"), value);    
        }
    }

    /// <summary>
    /// Holds the receipt from the last BUY_SUCCESS, kept so HasSelectedItemInfo and
    /// SendSelectedBuyItemMsg can send it again. Null is stored as empty, as with SelectedPID.
    /// </summary>
    public string SelectedReceipt 
    {
        get { return PlayerPrefs.GetString(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SelectedReceipt"), string.Empty); }
        set
        {
            if (value == null)
                value = string.Empty; 
            PlayerPrefs.SetString(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SelectedReceipt"), value);    
        }
    }

    /// <summary>
    /// Holds the signature from the last BUY_SUCCESS. For target 8 it is set to null, which is
    /// stored as empty; HasSelectedItemInfo does not check it for that target.
    /// </summary>
    public string SelectedSignature 
    {
        get { return PlayerPrefs.GetString(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SelectedSignature"), string.Empty); }
        set 
        {
            if (value == null)
                value = string.Empty; 
            PlayerPrefs.SetString(Singleton<OptionManager>.Instance.GetPlayerPrefsKey("SelectedSignature"), value);    
        }
    }

    /// <summary>
    /// Holds the server transaction id from OnRecvTransaction or SendSelectedBuyItemMsg. While it
    /// is non-null, CancelTransaction has something to release.
    /// </summary>
    public byte[] CurTransaction { get; set; }

    /// <summary>
    /// Stays 0 until TARGETING_SUCCESS sets it, and CheckInitialized takes 0 to mean no target has
    /// been chosen yet. Target 8 switches every message to its _Lebi variant.
    /// </summary>
    public int BillingTarget { get; private set; }
    public bool IsBillingTargetLebi { get { return (BillingTarget == 8); } }

    bool m_IsInitialized = false;
    public bool IsInitialized 
    {
        get { return m_IsInitialized; }
        // Only setting true does extra work: it hides the init wait UI, cancels the pending
        // timeout, and runs the stored callback once. The callback is cleared before it is
        // invoked, so a CheckInitialized call from inside it can store a new callback without that
        // callback being wiped.
        set 
        {
            m_IsInitialized  = value;
            if (value == true) 
            {
                SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(false, eWaitID.INIT_INAPPPURCHASE);
                CancelInvoke("OnInitializeTimeOver");

                // On timeout the flag drops back to false, but the stored callback still runs
                // below. So callers waiting in CheckInitialized always get called back, yet a
                // later CheckInitialized will try initialization again.
                if (IsTimeOver)
                {
                    m_IsInitialized = false;
                }

                if( OnInitializedFunc != null )
                {
                    Action tempFunc = OnInitializedFunc;
                    OnInitializedFunc = null;
                    tempFunc();
                }
            }
        }
    }
    public bool IsTimeOver { get; set; }
    System.Action OnInitializedFunc{ get; set; }

    /// <summary>
    /// Returns true and runs the callback at once when already initialized. Otherwise it shows the
    /// wait UI, stores the callback (replacing any earlier one) and returns false, and the callback
    /// runs later from the IsInitialized setter.
    /// </summary>
    public bool CheckInitialized( System.Action onInitializedFunc )
    {
        if( IsInitialized )
        {
            onInitializedFunc();
            return true; 
        }

        SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(true, eWaitID.INIT_INAPPPURCHASE);

        OnInitializedFunc = onInitializedFunc;

        // Before Start has run, the plugin does not exist yet, so only the callback is stored;
        // Start's own SelectTarget later leads to the setter that runs it.
        if (InAppCb != null && InAppPlugin != null)
        {
            if (BillingTarget == 0)
            {
                SelectTarget();
            }
            else
            {
                Initialize();
            }
        }

        return false;
    }

    /// <summary>
    /// Called by Invoke 10 seconds after Initialize if neither GET_ITEM_LIST nor a later Initialize
    /// cancelled it. Setting IsTimeOver first makes the setter run the waiting callback but leave
    /// IsInitialized false; BuyItem then refuses purchases until GET_ITEM_LIST clears IsTimeOver.
    /// </summary>
    void OnInitializeTimeOver()
    {
        if (!IsInitialized)
        {
            IsTimeOver = true;
            Debug.Log("InAppPurchase Init Time Over.");
            IsInitialized = true;
        }
    }

    /// <summary>
    /// The callback must be registered with the plugin before SelectTarget, because the targeting
    /// result comes back through InAppCb.
    /// </summary>
    void Start()
    {
        InAppCb = new InAppCallback();

        InAppPlugin = gameObject.AddComponent<C2SInAppPlugin>();

        InAppPlugin.createPlugin();
        InAppPlugin.setCallback(InAppCb);
        InAppPlugin.setLogged(false);

        SelectTarget();
    }

    /// <summary>
    /// Forwards Unity pause and resume to the plugin's activity hooks.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            InAppPlugin.onActivityPaused();
        }
        else
        {
            InAppPlugin.onActivityResumed();
        }
    }

    /// <summary>
    /// ItemPIDList is read once here and sent to iapInitialize for every target except 8.
    /// </summary>
    C2SInAppPurchaseManager()
    {
        ItemPIDList = SingletonBehaviour<DBManager>.Instance.GetPurchaseCashPIDList();
        ItemInfoDic = new Dictionary<int, ItemList>();
        CurTransaction = null;
        IsAutoVerify = false;
    }

    /// <summary>
    /// Receives every plugin event and acts on the manager through its singleton Instance, because
    /// this nested class holds no reference to it.
    /// </summary>
    class InAppCallback : IInAppCallback, ILicenseCallback, ISelectTargetCallback
    {
        public InAppCallback()
        {
        }

        /// <summary>
        /// stateValue is expected to be an ItemList array. Store products with no matching
        /// DBManager crystal are skipped, so ItemInfoDic holds only items the game knows.
        /// </summary>
        public void GET_ITEM_LIST(string pid, int quantity, string hubuid, string orderKey, object stateValue)
        {
            Debug.Log("GET_ITEM_LIST");
            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.OrderKey = orderKey;

            ItemList[] itemList = (ItemList[])stateValue;

            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.ItemInfoDic.Clear();

            for ( int i = 0; i < itemList.Length; i++ )
            {
                crystal craystal = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(itemList[i].productID);
                if (craystal == null)
                    continue;

                SingletonBehaviour<C2SInAppPurchaseManager>.Instance.ItemInfoDic[craystal.Key] = itemList[i];
                
                Debug.Log("==========itemList["+i+"]==========");
                Debug.Log("pid      : " + itemList[i].productID);
                Debug.Log("price    : " + itemList[i].formattedString);
                Debug.Log("itemname : " + itemList[i].localizedTitle);
                Debug.Log("itemdiv  : " + itemList[i].localizedDescription);
                Debug.Log("currencyCode : " + itemList[i].currencyCode);
                Debug.Log("amountMicros  : " + itemList[i].amountMicros);
            }

            // IsTimeOver must be cleared before IsInitialized is set; otherwise the setter would
            // turn the flag back off, as after a timeout.
            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.IsTimeOver = false;
            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.IsInitialized = true;
        }

        public void BUY_SUCCESS(string pid, int quantity, string hubuid, string orderKey, object stateValue)
        {
            SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(false, eWaitID.PURCHASE);

            Debug.Log("BUY_SUCCESS");
            Debug.Log("PID : " + pid);
            Debug.Log("quantity : " + quantity);
            Debug.Log("hubuid : " + hubuid);
            Debug.Log("orderKey : " + orderKey);
            // receipt[0] holds the market number as text, and it picks the log branch below. Only
            // case 8 changes behaviour, by marking the receipt as complete in one field.
            string[] receipt = (string[])stateValue;
            bool isFullReceipt = false;
            Debug.Log("stateValue MARKET_NAME : " + receipt[1]);

            /* 
             * 결제 성공시 마켓별 로그
             * C2SHub2Plugin.MARKET 참조.
             */
            switch (int.Parse(receipt[0]))
            {
                case 1:
                    break;
                case 2:
                    Debug.Log("stateValue TSTORE_TRANSACTION : " + receipt[4]);
                    break;
                case 3:
                    Debug.Log("stateValue OLLEHMARKET_TRANSACTIONID : " + receipt[6]);
                    Debug.Log("stateValue OLLEHMARKET_DATELOCAL : " + receipt[7]);
                    break;
                case 4:
                    Debug.Log("stateValue OZSTORE_DATELOCAL : " + receipt[8]);
                    break;
                case 5:
                    Debug.Log("stateValue THIRDPARTY_ADDITIONALINFO : " + receipt[9]);
                    break;
                case 6:
                    Debug.Log("stateValue QIIP_DATELOCAL : " + receipt[10]);
                    break;
                case 7:
                    Debug.Log("stateValue HAMI_DATELOCAL : " + receipt[11]);
                    break;
                case 8:
                    Debug.Log("stateValue LEBI_BILLINGNUM : " + receipt[12]);
                    isFullReceipt = true;
                    break;
                case 9:
                    Debug.Log("stateValue PLASMA_PAYMENTID : " + receipt[13]);
                    Debug.Log("stateValue PLASMA_PURCHASEID : " + receipt[14]);
                    Debug.Log("stateValue PLASMA_ITEMID : " + receipt[15]);
                    Debug.Log("stateValue PLASMA_VERIFYURL : " + receipt[16]);
                    Debug.Log("stateValue PLASMA_PARAM1 : " + receipt[17]);
                    Debug.Log("stateValue PLASMA_PARAM2 : " + receipt[18]);
                    Debug.Log("stateValue PLASMA_PARAM3 : " + receipt[19]);
                    break;
                case 10:
                    Debug.Log("stateValue AMAZON_PRODUCTID : " + receipt[21]);
                    Debug.Log("stateValue AMAZON_USERID : " + receipt[22]);
                    Debug.Log("stateValue AMAZON_RECEIPTID : " + receipt[23]);
                    Debug.Log("stateValue AMAZON_REQUESTID : " + receipt[24]);
                    Debug.Log("stateValue AMAZON_MARKETPLACE : " + receipt[40]);
                    break;
                case 11:
                    Debug.Log("stateValue KDDI_TRANSACTION : " + receipt[25]);
                    Debug.Log("stateValue KDDI_SIGNATURE : " + receipt[26]);
                    break;
                case 12:
                    Debug.Log("stateValue MM_ORDERID : " + receipt[27]);
                    Debug.Log("stateValue MM_PURCHASEDATE : " + receipt[28]);
                    break;
            }

            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.SelectedPID = pid;
            // The plugin is told the purchase is finished before the receipt is sent to the
            // server. The receipt is kept in PlayerPrefs first, so SendSelectedBuyItemMsg can send
            // it again if the server step does not complete.
            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.InAppPlugin.iapBuyFinish();

            string orderId = string.Empty;
            if (isFullReceipt)
            {
                // For market 8 the billing number in receipt[12] is the whole receipt and there is
                // no signature, matching the Lebi message that has no signature field.
                string strReceipt = receipt[12];
                SingletonBehaviour<C2SInAppPurchaseManager>.Instance.SelectedReceipt = strReceipt;    
                SingletonBehaviour<C2SInAppPurchaseManager>.Instance.SelectedSignature = null;
                SingletonBehaviour<C2SInAppPurchaseManager>.Instance.SendBuyItemMsg(pid, strReceipt, null);
            }
            else
            {
                // For every other market, receipt[35] and receipt[36] carry the receipt and its
                // signature. The receipt is JSON, and its "orderId" field is passed to the
                // purchase event below.
                string strReceipt = receipt[35];
                string strSignature = receipt[36];
                SingletonBehaviour<C2SInAppPurchaseManager>.Instance.SelectedReceipt = strReceipt;
                SingletonBehaviour<C2SInAppPurchaseManager>.Instance.SelectedSignature = strSignature;
                SingletonBehaviour<C2SInAppPurchaseManager>.Instance.SendBuyItemMsg(pid, strReceipt, strSignature);

                JSONObject joReceipt = new JSONObject(strReceipt);
                
                orderId = joReceipt.GetField("orderId").str;
            }

            crystal crystalData = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(pid);
            var itemInfo = SingletonBehaviour<C2SInAppPurchaseManager>.Instance.GetItemInfo(crystalData.Key);

            // crystal_price_iOS is an integer string scaled by 0.01; for example, "499" gives
            // 4.99, which is reported in USD whatever the store's own currency.
            double price = int.Parse(crystalData.crystal_price_iOS) * 0.010000;
            string currency = "USD";

            SingletonBehaviour<MATEventManager>.Instance.MATSendPurchaseEvent(itemInfo.localizedTitle, pid, price, currency, orderId, null);						
            
            Singleton<PartytrackManager>.Instance.SendPayment( itemInfo.localizedTitle, currency, price );
            Singleton<FOXManager>.Instance.SendPayment(itemInfo.localizedTitle, currency, price);
        }

        public void BUY_FAILED(string pid, int quantity, string hubuid, string orderKey, object stateValue)
        {
            // Whether the purchase wait UI was showing is read before it is hidden. The fail
            // notice below is shown only when a purchase was actually waiting and the main menu
            // exists.
            bool isWaitUI = SingletonBehaviour<NetworkManager>.Instance.IsTurnOnWaitUI(eWaitID.PURCHASE);
            SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(false, eWaitID.PURCHASE);

            Debug.Log("BUY_FAILED");
            Debug.Log("PID : " + pid);
            Debug.Log("quantity : " + quantity);
            Debug.Log("hubuid : " + hubuid);
            Debug.Log("orderKey : " + orderKey);
            // stateValue is expected to be an ErrorStateValue here, unlike the string array in the
            // success callbacks.
            ErrorStateValue errStr = (ErrorStateValue)stateValue;
            Debug.Log("stateValue errorCode : " + errStr.errorCode);
            Debug.Log("stateValue errorValue : " + errStr.errorValue);
            Debug.Log("stateValue errorMsg : " + errStr.errorMsg);

            //결재 실패시 Cancel Trans 호출
            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CancelTransaction();

            if (MenuMain.instance != null && isWaitUI )
            {
                MsgBoxManager.Instance.MsgBoxNotice.OpenPurchaseFail( "login_guest_purchase_fail_tiltle", "login_guest_purchase_fail" );
            }
        }

        /// <summary>
        /// Like BUY_FAILED, it releases the server transaction, but it shows no message to the
        /// player.
        /// </summary>
        public void BUY_CANCELED(string pid, int quantity, string hubuid, string orderKey, object stateValue)
        {
            SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(false, eWaitID.PURCHASE);

            Debug.Log("BUY_CANCELED");
            Debug.Log("PID : " + pid);
            Debug.Log("quantity : " + quantity);
            Debug.Log("hubuid : " + hubuid);
            Debug.Log("orderKey : " + orderKey);
            Debug.Log("stateValue : " + stateValue);

            //결재 실패시 Cancel Trans 호출
            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CancelTransaction();
        }

        /// <summary>
        /// Reads the same receipt layout as BUY_SUCCESS but only logs it: it stores nothing, does
        /// not call iapBuyFinish and sends nothing to the server.
        /// </summary>
        public void RESTORE_SUCCESS(string pid, int quantity, string hubuid, string orderKey, object stateValue)
        {
            Debug.Log("RESTORE_SUCCESS");
            Debug.Log("PID : " + pid);
            Debug.Log("quantity : " + quantity);
            Debug.Log("hubuid : " + hubuid);
            Debug.Log("orderKey : " + orderKey);
            string[] receipt = (string[])stateValue;
            Debug.Log("stateValue MARKET_NAME : " + receipt[1]);

            /* 
             * 결제 성공시 마켓별 로그
             * C2SHub2Plugin.MARKET 참조.
             */
            switch (int.Parse(receipt[0]))
            {
                case 1:
                    break;
                case 2:
                    Debug.Log("stateValue TSTORE_TRANSACTION : " + receipt[4]);
                    break;
                case 3:
                    Debug.Log("stateValue OLLEHMARKET_TRANSACTIONID : " + receipt[6]);
                    Debug.Log("stateValue OLLEHMARKET_DATELOCAL : " + receipt[7]);
                    break;
                case 4:
                    Debug.Log("stateValue OZSTORE_DATELOCAL : " + receipt[8]);
                    break;
                case 5:
                    Debug.Log("stateValue THIRDPARTY_ADDITIONALINFO : " + receipt[9]);
                    break;
                case 6:
                    Debug.Log("stateValue QIIP_DATELOCAL : " + receipt[10]);
                    break;
                case 7:
                    Debug.Log("stateValue HAMI_DATELOCAL : " + receipt[11]);
                    break;
                case 8:
                    Debug.Log("stateValue LEBI_BILLINGNUM : " + receipt[12]);
                    break;
                case 9:
                    Debug.Log("stateValue PLASMA_PAYMENTID : " + receipt[13]);
                    Debug.Log("stateValue PLASMA_PURCHASEID : " + receipt[14]);
                    Debug.Log("stateValue PLASMA_ITEMID : " + receipt[15]);
                    Debug.Log("stateValue PLASMA_VERIFYURL : " + receipt[16]);
                    Debug.Log("stateValue PLASMA_PARAM1 : " + receipt[17]);
                    Debug.Log("stateValue PLASMA_PARAM2 : " + receipt[18]);
                    Debug.Log("stateValue PLASMA_PARAM3 : " + receipt[19]);
                    break;
                case 10:
                    Debug.Log("stateValue AMAZON_PRODUCTID : " + receipt[21]);
                    Debug.Log("stateValue AMAZON_USERID : " + receipt[22]);
                    Debug.Log("stateValue AMAZON_RECEIPTID : " + receipt[23]);
                    Debug.Log("stateValue AMAZON_REQUESTID : " + receipt[24]);
                    Debug.Log("stateValue AMAZON_MARKETPLACE : " + receipt[40]);
                    break;
                case 11:
                    Debug.Log("stateValue KDDI_TRANSACTION : " + receipt[25]);
                    Debug.Log("stateValue KDDI_SIGNATURE : " + receipt[26]);
                    break;
                case 12:
                    Debug.Log("stateValue MM_ORDERID : " + receipt[27]);
                    Debug.Log("stateValue MM_PURCHASEDATE : " + receipt[28]);
                    break;
            }
        }

        /// <summary>
        /// Only logs; no state changes.
        /// </summary>
        public void PURCHASE_UPDATED(string pid, int quantity, string hubuid, string orderKey, object stateValue)
        {
            Debug.Log("PURCHASE_UPDATED");
            Debug.Log("PID : " + pid);
            Debug.Log("quantity : " + quantity);
            Debug.Log("hubuid : " + hubuid);
            Debug.Log("orderKey : " + orderKey);
            Debug.Log("stateValue : " + stateValue);
        }

        public void AUTHORIZE_LICENSE_SUCCESS(object stateValue)
        {
            Debug.Log("AUTHORIZE_LICENSE_SUCCESS " + stateValue);
        }

        public void AUTHORIZE_LICENSE_FAILED(object stateValue)
        {
            Debug.Log("AUTHORIZE_LICENSE_FAILED " + stateValue);
        }

        /// <summary>
        /// A reported target of 1 is stored as 15, and every other value is stored as it is.
        /// Initialize then starts loading items for the stored target.
        /// </summary>
        public void TARGETING_SUCCESS(int target)
        {
            Debug.Log("TARGETING_SUCCESS " + target);

            if (target == 1)
            {
                target = 15;
            }
            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.BillingTarget = target;
            SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(false, eWaitID.SELECT_BILLINGTARGET);
            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.Initialize();
        }

        /// <summary>
        /// Only error codes 0 and -99 ask for target selection again, which can repeat for as long
        /// as the plugin keeps returning them. Any other code returns without further action.
        /// </summary>
        public void TARGETING_FAILED(int error)
        {
            Debug.Log("TARGETING_FAILED " + error);
            if (error == 0 || error == -99)
            {
                SingletonBehaviour<C2SInAppPurchaseManager>.Instance.SelectTarget();
            }
        }
    }

    /// <summary>
    /// Returns null when the crystal id is not in ItemInfoDic, because TryGetValue leaves the out
    /// value at its default.
    /// </summary>
    public ItemList GetItemInfo(int crystal_id)
    {
        ItemList value = null;
        ItemInfoDic.TryGetValue( crystal_id, out value);
        return value;
    }

    /// <summary>
    /// Asks the plugin for the balance under the hub UID only when the billing target is 8; every
    /// other target gets -1.
    /// </summary>
    public int GetLebiBalance()
    {
        if (IsBillingTargetLebi)
        {
            return InAppPlugin.iapRequestBalance(SingletonBehaviour<DRATADEXHubManager>.Instance.UID);
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Nothing is bought here. It records the PID, forgets any old transaction and asks the server
    /// for a new buy transaction; the store purchase starts in OnRecvTransaction when the server
    /// answers.
    /// </summary>
    public void BuyItem(string pid)
    {
        // After an initialization timeout no item list was loaded, so the purchase is refused with
        // a notice.
        if (IsTimeOver)
        {
            MsgBoxManager.Instance.MsgBoxNotice.OpenPurchaseFail("ui_inapp_break_purchase_title", "ui_inapp_break_purchase_google");
            return;
        }

        SelectedPID = pid;
        CurTransaction = null;

        if (IsBillingTargetLebi)
        {
            CS_PurchaseTransaction_Lebi msg = new CS_PurchaseTransaction_Lebi();
            msg.type = PURCHASE_TRANSACTION_TYPE.TRANSACTION_BUY;
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
        }
        else
        {
            CS_PurchaseTransaction msg = new CS_PurchaseTransaction();
            msg.type = PURCHASE_TRANSACTION_TYPE.TRANSACTION_BUY;
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
        }
    }

    /// <summary>
    /// For a buy reply it keeps the server transaction id and opens the store purchase for
    /// SelectedPID. If no PID is selected, it releases the transaction at once.
    /// </summary>
    public void OnRecvTransaction(byte[] transaction, byte type)
    {
        if (type == PURCHASE_TRANSACTION_TYPE.TRANSACTION_BUY)
        {
            CurTransaction = transaction;
            if (!string.IsNullOrEmpty(SelectedPID))
            {
                SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(true, eWaitID.PURCHASE);
                InAppPlugin.iapBuyItem(SelectedPID, 1, SingletonBehaviour<DRATADEXHubManager>.Instance.UID, OrderKey);
            }
            else
            {
                CancelTransaction();
            }
        }
        else if (type == PURCHASE_TRANSACTION_TYPE.TRANSACTION_CANCEL)
        {
            // The server confirmed a cancel, so there is no open transaction left to release.
            CurTransaction = null;
        }
    }

    /// <summary>
    /// Does nothing when no transaction is open. Otherwise it copies the stored id into a cancel
    /// message of the variant that matches the billing target. CurTransaction is cleared only when
    /// the server's cancel reply reaches OnRecvTransaction.
    /// </summary>
    public void CancelTransaction()
    {
        if (CurTransaction != null)
        {
            if (IsBillingTargetLebi)
            {
                CS_PurchaseTransaction_Lebi msg = new CS_PurchaseTransaction_Lebi();
                msg.type = PURCHASE_TRANSACTION_TYPE.TRANSACTION_CANCEL;
                CNetConverter.ByteCopy(CurTransaction, msg.transaction_id, CurTransaction.Length);
                SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
            }
            else
            {
                CS_PurchaseTransaction msg = new CS_PurchaseTransaction();
                msg.type = PURCHASE_TRANSACTION_TYPE.TRANSACTION_CANCEL;
                CNetConverter.ByteCopy(CurTransaction, msg.transaction_id, CurTransaction.Length);
                SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
            }
        }
    }

    /// <summary>
    /// First closes the package dialog that matches the bought item, then sends the receipt to the
    /// server to claim it. Both messages carry the crystal id and the selection ids from
    /// CashPriceManager.
    /// </summary>
    public void SendBuyItemMsg(string pid, string strReceipt, string strSignature)
    {
        if (MenuMain.instance != null)
        {
            //결제창 닫기
            crystal crystalData = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(pid);

            if (crystalData != null)
            {                
                // This is an else-if chain, so only the first open package dialog is checked. It
                // closes only if the bought crystal is of that package kind.
                if (MenuMain.instance.MsgBoxDailyPackage != null && MenuMain.instance.MsgBoxDailyPackage.gameObject.activeSelf)
                {
                    if (crystalData.IsDailyPackage)
                    {
                        MenuMain.instance.MsgBoxDailyPackage.Close();
                    }
                }
                else if (MenuMain.instance.MsgBoxMonthlyPackage != null && MenuMain.instance.MsgBoxMonthlyPackage.gameObject.activeSelf)
                {
                    if (crystalData.IsMonthlyPackage)
                    {
                        MenuMain.instance.MsgBoxMonthlyPackage.Close();
                    }
                }
                else if (MenuMain.instance.MsgBox1YearPackage != null && MenuMain.instance.MsgBox1YearPackage.gameObject.activeSelf)
                {
                    if (crystalData.Is1YearPackage)
                    {
                        MenuMain.instance.MsgBox1YearPackage.Close();
                    }
                }
                else if (MenuMain.instance.MsgBox30DaysPackage != null && MenuMain.instance.MsgBox30DaysPackage.gameObject.activeSelf)
                {
                    if (crystalData.Is30DaysPackage)
                    {
                        MenuMain.instance.MsgBox30DaysPackage.Close();
                    }
                }
                else if (MenuMain.instance.MsgBoxReleasePackage != null && MenuMain.instance.MsgBoxReleasePackage.gameObject.activeSelf)
                {
                    // The release-package dialog stays open when package id 101 is bought.
                    if (crystalData.IsReleasePackage && crystalData.crystal_package_id != 101)
                    {
                        MenuMain.instance.MsgBoxReleasePackage.Close();
                    }
                }    
            }
        }
        if (IsBillingTargetLebi)
        {
            CS_ShopBuyStoneForLebi cs_shopbuystone = new CS_ShopBuyStoneForLebi();
            cs_shopbuystone.id = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(pid).crystal_id;

            int[] selIDs = Singleton<CashPriceManager>.Instance.GetSelectionIDs(cs_shopbuystone.id);
            for (int i = 0; i < selIDs.Length; ++i)
            {
                cs_shopbuystone.selection_id[i] = selIDs[i];
            }

            // The receipt is sent as ASCII bytes copied into the message's receipt buffer. Target
            // 8 sends no signature.
            byte[] CopytByte = Encoding.ASCII.GetBytes(strReceipt);
            CNetConverter.ByteCopy(CopytByte, cs_shopbuystone.receipt, CopytByte.Length);

            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cs_shopbuystone, false);
        }
        else
        {
            CS_ShopBuyStone cs_shopbuystone = new CS_ShopBuyStone();
            cs_shopbuystone.id = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(pid).crystal_id;

            int[] selIDs = Singleton<CashPriceManager>.Instance.GetSelectionIDs(cs_shopbuystone.id);
            for (int i = 0; i < selIDs.Length; ++i)
            {
                cs_shopbuystone.selection_id[i] = selIDs[i];
            }

            byte[] CopytByte = Encoding.ASCII.GetBytes(strReceipt);
            byte[] CopytByteSignature = Encoding.ASCII.GetBytes(strSignature);
            CNetConverter.ByteCopy(CopytByte, cs_shopbuystone.receipt, CopytByte.Length);
            CNetConverter.ByteCopy(CopytByteSignature, cs_shopbuystone.signature, CopytByteSignature.Length);

            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cs_shopbuystone, false);
        }
    }

    /// <summary>
    /// Clears the open transaction and the stored purchase, so HasSelectedItemInfo returns false
    /// until the next BUY_SUCCESS.
    /// </summary>
    public void ClearSelectedItemInfo()
    {
        CurTransaction = null;
        SelectedPID = null;
        SelectedReceipt = null;
        SelectedSignature = null;
    }

    /// <summary>
    /// Checks the same fields that BUY_SUCCESS stores for each target: target 8 needs only PID and
    /// receipt, and the others also need the signature.
    /// </summary>
    bool HasSelectedItemInfo()
    {
        if (IsBillingTargetLebi)
        {
            return (!string.IsNullOrEmpty(SelectedPID) && !string.IsNullOrEmpty(SelectedReceipt));
        }
        else
        {
            return (!string.IsNullOrEmpty(SelectedPID) && !string.IsNullOrEmpty(SelectedReceipt) && !string.IsNullOrEmpty(SelectedSignature));
        }
    }

    /// <summary>
    /// Adopts the transaction given by the caller, then sends the stored purchase again under it.
    /// If nothing complete is stored, it releases that transaction instead.
    /// </summary>
    public void SendSelectedBuyItemMsg(byte[] transaction)
    {
        CurTransaction = transaction;
        if (HasSelectedItemInfo())
        {
            SendBuyItemMsg(SelectedPID, SelectedReceipt, SelectedSignature);
        }
        else
        {
            CancelTransaction();
        }
    }

    /// <summary>
    /// Shows the target-selection wait UI. TARGETING_SUCCESS hides it, and TARGETING_FAILED may
    /// call this method again.
    /// </summary>
    public void SelectTarget()
    {
        SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(true, eWaitID.SELECT_BILLINGTARGET);
        InAppPlugin.iapSelectTarget(InAppCb);
    }

    /// <summary>
    /// The earlier timeout is cancelled before a new one is set, so only one 10-second timeout is
    /// ever pending. Target 8 gets a null PID list instead of ItemPIDList.
    /// </summary>
    public void Initialize()
    {
        CancelInvoke("OnInitializeTimeOver");
        Invoke("OnInitializeTimeOver", 10);
        InAppPlugin.iapInitialize(BillingTarget, IsBillingTargetLebi ? null : ItemPIDList, DRATADEXHub2Plugin.DRATADEXHub.APP_ID, IsAutoVerify);
    }
}

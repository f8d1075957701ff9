/*
 * Shop row for extending card or item inventory in steps of 3 slots, with plus and minus buttons
 * for the number of steps. The price is 5 per step, and the row locks once current capacity
 * reaches the absolute maximum.
 */
using UnityEngine;

     public class FunctionListItem_ExtendInven : FunctionListItem
     {
         public enum eInvenType
         {
             CARD,
             ITEM,
         }
         public eInvenType m_Type;
         public UILabel m_CurInvenCntLabel;
         public UIButton m_PlusBtn;
         public UIButton m_MinusBtn;
         public UILabel m_CurExtCntLabel;
 
         private int m_BuyCnt = 1;
         /// <summary>
         /// Values below 1 are ignored, so minus at 1 does nothing. Example: current 100, maximum
         /// 106, BuyCnt 2 gives 6 extra slots; 106 &lt; 106 is false, so plus is disabled, and the
         /// cost is 10.
         /// </summary>
         private int BuyCnt
         {
             get
             {
                 return m_BuyCnt;
             }
             set
             {
                 if (value < 1) { return; }
 
                 m_BuyCnt = value;
                 int extCnt = value * ExtCntOnce;
                 m_CurExtCntLabel.text = extCnt.ToString();
                 m_MinusBtn.SetEnableWithOtherWidgets(value > 1);
                 m_PlusBtn.SetEnableWithOtherWidgets((CurCnt + extCnt) < MaxCnt);
                 ResetCostLabel();
             }
         }
         private int ExtCntOnce
         {
             get
             {
                 return (m_Type == eInvenType.CARD) ? 3 : 3;
             }
         }
         private int CurCnt
         {
             get
             {
                 return (m_Type == eInvenType.CARD) ? Singleton<Inventory>.Instance.MaxCardCnt : Singleton<SpiritStoneInventory>.Instance.MaxSpiritStoneCnt;
             }
         }
         private int MaxCnt
         {
             get
             {
                 return (m_Type == eInvenType.CARD) ?  Singleton<Inventory>.Instance.AbsoluteMaxCardCnt : Singleton<SpiritStoneInventory>.Instance.AbsoluteMaxSpiritStoneCnt;
             }
         }
         public override int Cost
         {
             get
             {
                 return ((m_Type == eInvenType.CARD) ? 5 : 5) * BuyCnt;
             }
         }
         public override void Init()
         {
             BuyCnt = 1;
             m_CurInvenCntLabel.text = string.Format("{0}/[C2FE34]{1}", CurCnt, MaxCnt);
         }
         protected override void ResetCostLabel()
         {
             // At full capacity the price is replaced by the locked text and the button is
             // disabled.
             bool bMaxed = CurCnt >= MaxCnt;
             if (bMaxed)
             {
                 m_CostLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_inapp_break_purchase_title");;
                 m_BuyBtn.SetEnableWithLabel(false);
             }
             else
             {
                 base.ResetCostLabel();
             }
         }
 
         protected override void OnClickBuyBtn()
         {
             if (m_Type == eInvenType.CARD)
             {
                 // The step count is sent as a ushort.
                 MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.INVENTORY, (ushort)BuyCnt);
             }
             else
             {
                 MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.ITEM_INVENTORY, (ushort)BuyCnt);
             }
         }
 
         private void OnClickPlusBtn()
         {
             ++BuyCnt;
         }
 
         private void OnClickMinusBtn()
         {
             --BuyCnt;
         }
     }

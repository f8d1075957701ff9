/*
 * Shop row for one unit of ST or BP. Both types cost 10, and buying opens the shop confirmation
 * for the matching category with quantity 1.
 */
using UnityEngine;

    public class FunctionListItem_Energy : FunctionListItem
    {
        public enum eEnergyType
        {
            ST,
            BP,
        }

        public eEnergyType m_Type;

        public override int Cost
        {
            get
            {
                return (m_Type == eEnergyType.ST) ? 10 : 10;
            }
        }

        protected override void OnClickBuyBtn()
        {
            MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther((m_Type == eEnergyType.ST) ? eShopCategory.ST : eShopCategory.BP, 1);
        }
    }

/*
 * Base shop row with a buy button. Subclasses override Cost, and Init fills the cost label with
 * Cost, formatted with commas, inside a localized text.
 */
using UnityEngine;

    public class FunctionListItem : MonoBehaviour
    {
        public UIButton m_BuyBtn;
        public UILabel m_CostLabel;

        public virtual int Cost { get { return 0; } }

        public virtual void Init()
        {
            ResetCostLabel();
        }

        protected virtual void ResetCostLabel()
        {
            m_CostLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward3"), UIUtil.ConvertToNumStrWithComma(Cost));
        }

        protected virtual void OnClickBuyBtn()
        {
        }
    }

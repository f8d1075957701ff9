/*
 * Shows one reward entry by switching on the child of m_ContentObj whose name matches the reward
 * type and passing the reward into that child's BaseRewardBehaviour. Card rewards get a freshly
 * built card, and every other reward gets only its numeric value. A null reward hides the whole
 * item.
 */
using UnityEngine;

public class RewardListItem : MonoBehaviour {
	
	public GameObject m_ContentObj;
	
	private RewardData m_RewardData;
	public bool IsNewCard {
		get {
			// A hidden item reports false even if it still holds a card reward.
			if (!gameObject.activeSelf || m_RewardData == null) return false;
			
			RewardData_Card cardData = m_RewardData as RewardData_Card;
			if (cardData != null) return cardData.IsNew;
			
			return false;
		}
	}
	public RewardData_Card CardInfo {
		get { return m_RewardData as RewardData_Card; }
	}
		
	
	public void SetData(RewardData data)
	{
		// This is stored before the null check, so passing null also drops the previous reward and
		// makes CardInfo return null.
		m_RewardData = data;
		if (data == null) {
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);


		Transform t = m_ContentObj.transform;
		GameObject obj = null;
		for (int i = 0; i < t.childCount; i++) {
			Transform child = t.GetChild(i);			
			// Children are matched by the exact string RewardType.ToString() returns, and every
			// other child is switched off. If no child matches, nothing is shown or filled. If
			// several match, the last one gets the data.
			bool IsActiveChild = (child.gameObject.name == data.RewardType.ToString());
			child.gameObject.SetActive(IsActiveChild);
			if (IsActiveChild) obj = child.gameObject;
		}
		if (obj != null) SetData(obj.GetComponent<BaseRewardBehaviour>(), data);
	}
	
	
	void SetData(BaseRewardBehaviour targetUI, RewardData data)
	{
		CardRewardBehaviour CardBehaviour = null;
		// The card branch relies on data being a RewardData_Card. The other InvenCard constructor
		// arguments are passed as zero.
		if (targetUI is CardRewardBehaviour) {
			RewardData_Card Data = data as RewardData_Card;
			CardBehaviour = targetUI as CardRewardBehaviour;
			CardBehaviour.CardInfo = new InvenCard(0, Data.ID, Data.Lv, 0, 0, Data.POWPlusCnt, Data.TECPlusCnt, Data.PHYPlusCnt, Data.SPDPlusCnt);
			CardBehaviour.IsNew = Data.IsNew;
			CardBehaviour.CardCnt = Data.Cnt;
			return;
		}
		
		targetUI.SetData(data.Val);
	}
}

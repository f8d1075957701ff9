/*
 * Opens the suit equip selection screen once Inventory has the card list. If the list is missing,
 * it requests it from the server and reloads when it arrives. SubSceneManager's sub-data for this
 * type drives the result: an int opens the screen, and no data unloads it.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 수트 장착 선택 서브씬
/// </summary> 
//==========================================================
public class SubScene_SuitEquipSelection : SubScene
{
	public SuitEquipSelectionMain m_SuitEquipSelection;


    //==========================================================
    /// <summary>
    /// SubScene 타입
    /// </summary> 
    //==========================================================
    public override eSUBSCENE eSubScne
	{
		get { return eSUBSCENE.SUIT_EQUIP_SELECTION; }
	}

	/// <summary>
	/// 불려질 때 처리
	/// </summary>
	public override void OnLoad(GameObject hideSceneObj = null)
	{
		if (!Inventory.Instance.IsInit)
		{
			Inventory.Instance.OnRecvCardListFunc = () =>
			{
				OnLoad(hideSceneObj);
			};

			CS_CardList cardListPacket = new CS_CardList();
			NetworkManager.Instance.ReqSendMsg(cardListPacket, false);
		}
		else
		{
			base.OnLoad(hideSceneObj);

			// The data is cast with (int), so anything other than a boxed int throws here. The
			// data is removed after opening, so a later load with no new data unloads the screen.
			object openParams = SubSceneManager.Instance.GetSubSceneSubData(this.eSubScne);
			if(openParams == null )
			{
				m_SuitEquipSelection.Unload();
			}
			else
			{
				//열기
				m_SuitEquipSelection.Open((int)openParams);

				//데이터 제거
				SubSceneManager.Instance.RemoveSubSceneSubData(this.eSubScne);
			}
		}
	}
}

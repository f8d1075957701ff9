/*
 * Mileage gacha popup. Open shows it, plays the open animation and lights slots up to the gauge's
 * step; a slot button sends one mileage-paid gacha request, then every close path only starts the
 * close animation, whose end callback deactivates the object. Back-button registration follows the
 * enabled state.
 */
using UnityEngine;
using System;

public class MsgBoxMileageGacha : MonoBehaviour {

	public GachaMileageGauge m_Gauge;
	public MileageGachaSlot[] m_Slots;

	int m_Step = -1; // >= 0이 정상

	void Awake() {
		SimpleComeOutBehaviour com = GetComponent<SimpleComeOutBehaviour>();
		// Deactivation happens here, at the end of the close animation, not in OnClickCloseBtn.
		com.OnEndCloseFunc = Close;
	}

	public void Open( int mileage )
	{
		gameObject.SetActive(true);
		SimpleComeOutBehaviour comeOut = GetComponent<SimpleComeOutBehaviour>();
		comeOut.setOpen();

		// SetValue returns the step reached; with step 1, slots 0 and 1 turn on and any higher
		// slots turn off.
		m_Step = m_Gauge.SetValue( mileage ); // 단계 : 0 1 2

		for( int i = 0; i < m_Slots.Length; ++i ) {
			m_Slots[i].TurnOn( i <= m_Step ); // 연출용 ON OFF
		}
	}

	void OnClickMileageGachaBtn( GameObject btnObj )
	{
		// 마일리지 뽑기 요청
		if( m_Step > -1 ) {
			// A request is sent only once Open has set a step of 0 or more; either way the popup
			// then closes.
			CS_Gacha reqMsg = new CS_Gacha();

			//                                                               0  1  2
			// 버튼 순서 0 1 2   type					                     7  8  9   :  뽑기 종류 1 2 3
			// 버튼 순서 1 0 2   type					                     8  7  9   :  뽑기 종류 1 2 3
			// 마일리지 순서 1 3 5 type					                     8  A  C   :  마일리지 소모 0 1 2
			reqMsg.type = 7 + Int32.Parse( btnObj.name ); // 종류는 7 8 9
			reqMsg.cost_type = 4; // 마일리지
			reqMsg.count = 1;

			NetworkManager.Instance.ReqSendMsg( reqMsg, false );
		}

		// 닫기
		OnClickCloseBtn();
	}

	void Close()
	{
		gameObject.SetActive(false);
	}

	public void OnClickCloseBtn()
	{
		SimpleComeOutBehaviour comeOut = GetComponent<SimpleComeOutBehaviour>();

		// Only an open popup is told to close; otherwise the click does nothing.
		if( true == comeOut.IsOpen ) {
			comeOut.setClose();
		}
	}

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	void AppBackButtonClick()
	{
		OnClickCloseBtn();
	}
}

/*
 * Hides its own GameObject when the close button is pressed. Awake points the BtnClose child's
 * UIButtonMessage at CloseBtnClick by name.
 */
using UnityEngine;

public class BattleRankingPopup : MonoBehaviour
{
	// ================================================================================================
	// 멤버
	// ================================================================================================

	private Transform	m_transform;

	// ================================================================================================
	// 유니티 함수
	// ================================================================================================

    private void Awake()
    {
		m_transform = transform;

		var BtnClose = m_transform.Find("BtnClose").GetComponent<UIButtonMessage>();
		// UIButtonMessage calls the method by this string, so it must match CloseBtnClick's name
		// exactly.
		BtnClose.functionName = "CloseBtnClick";
    }

    // ================================================================================================
    // 버튼 함수
    // ================================================================================================

    /// <summary>
    /// 닫기 버튼 클릭
    /// </summary>
    private void CloseBtnClick()
    {
		// Only deactivates the popup, so the same instance can be shown again.
		m_transform.gameObject.SetActive(false);
    }
}

using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The enchant result effect of the spirit stone popup: success or failure is shown with the value
/// of an option the enchant added, the popup is refreshed halfway, and the end action runs when
/// the effect has finished.
/// </summary>
public class SSEvolEffect : MonoBehaviour
{
	public GameObject m_SuccessObj;
	public GameObject m_FailObj;
	public UILabel m_OptValueLabel;
	public float m_fShowTime = 1.5f;

	public void ResetEffect()
	{
		StopAllCoroutines();
		Hide();
	}

	private void Hide()
	{
		m_SuccessObj.SetActive(false);
		m_FailObj.SetActive(false);
		m_OptValueLabel.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}

	public void StartEffect(SpiritStone stone, bool enchantSuccess, string resultOptValue, Action onRefresh, Action onEnd)
	{
		gameObject.SetActive(true);
		StartCoroutine(PlayEffect(enchantSuccess, resultOptValue, onRefresh, onEnd));
	}

	private IEnumerator PlayEffect(bool enchantSuccess, string resultOptValue, Action onRefresh, Action onEnd)
	{
		m_SuccessObj.SetActive(enchantSuccess);
		m_FailObj.SetActive(!enchantSuccess);

		m_OptValueLabel.gameObject.SetActive(resultOptValue != null);
		if (resultOptValue != null)
			m_OptValueLabel.text = resultOptValue;

		yield return new WaitForSeconds(m_fShowTime * 0.5f);
		if (onRefresh != null) onRefresh();

		yield return new WaitForSeconds(m_fShowTime * 0.5f);
		Hide();
		if (onEnd != null) onEnd();
	}
}

/*
 * Draws one step slot of an auto-enchant track from a step number and an eAutoEnchantState.
 * SetData stores the values and then redraws the step label, slot sprite, try count and connector
 * line, each chosen by State. SetEnchantSlot and StopSlotTween share the same per-state table for
 * slot visibility and alpha. They differ only in whether the current step's alpha tween plays.
 * Clicks are passed back to the SSEnchantPopupUI given to SetData, so SetData must run before a
 * click.
 */
using UnityEngine;

public class SSAutoEnchantStepUI : MonoBehaviour
{
	public enum eAutoEnchantState { BEFORE, AUTO_POSSIBLE, AUTO_SELECTED, AUTO_PROGRESS_COMPLETED, AUTO_PROGRESS_CURRENT, AUTO_PROGRESS_RESERVED, AUTO_PROGRESS_NONRESERVED }


	public UILabel m_EnchantStep;
	public GameObject m_EnchantStepBg;
	public UILabel m_EnchantTryCnt;
	public GameObject m_NextLine;

	public UISprite m_SlotOn;
	public UISprite m_SlotOnBg;

	public const int LINE_END1 = 10;
	public const int LINE_END2 = 15;

	public int Step { get; private set; }
	public int TryCnt { get; set; }
	public eAutoEnchantState State { get; private set; }

	private bool m_isLast;

	private SSEnchantPopupUI m_ActionTarget;

	/// <summary>
	/// Alpha for dimmed slots. SetSlotAlpha applies either this value or EnableAlpha to the slot,
	/// its background and the step label together.
	/// </summary>
	private const float disableAlpha = 0.4f;
	private const float EnableAlpha = 1f;

	public void SetData(SSEnchantPopupUI target, int step, eAutoEnchantState state, bool isLast = false, int tryCnt = 0)
	{
		Step = step;
		State = state;
		// TryCnt is replaced only for the current step. Other states keep the earlier value, which
		// completed steps still display.
		if (state == eAutoEnchantState.AUTO_PROGRESS_CURRENT)
			TryCnt = tryCnt;
		m_ActionTarget = target;
		m_isLast = isLast;

		SetEnchantStep();
		SetEnchantSlot();
		SetEnchantTryCnt();
		SetNext();
	}

	private void SetEnchantStep()
	{
		m_EnchantStep.text = "+" + Step;
		// The background shows for selected, completed, current and reserved steps.
		m_EnchantStepBg.SetActive(State != eAutoEnchantState.BEFORE && State != eAutoEnchantState.AUTO_POSSIBLE && State != eAutoEnchantState.AUTO_PROGRESS_NONRESERVED);
	}

	private void SetSlotAlpha(bool enable)
	{
		if (enable)
		{
			m_SlotOn.alpha = EnableAlpha;
			m_SlotOnBg.alpha = EnableAlpha;
			m_EnchantStep.alpha = EnableAlpha;
		}
		else
		{
			m_SlotOn.alpha = disableAlpha;
			m_SlotOnBg.alpha = disableAlpha;
			m_EnchantStep.alpha = disableAlpha;
		}
	}

	/// <summary>
	/// Resets the tween first, so a step that leaves AUTO_PROGRESS_CURRENT stops pulsing. Only the
	/// current state restarts it.
	/// </summary>
	private void SetEnchantSlot()
	{
		var tweenAlpha = m_SlotOn.GetComponent<TweenAlpha>();
		tweenAlpha.ResetAndStop();

		switch (State)
		{
			case eAutoEnchantState.BEFORE:
				m_SlotOn.gameObject.SetActive(true);
				SetSlotAlpha(false);
				break;

			case eAutoEnchantState.AUTO_PROGRESS_RESERVED:
				m_SlotOn.gameObject.SetActive(false);
				SetSlotAlpha(true);
				break;

			case eAutoEnchantState.AUTO_SELECTED:
			case eAutoEnchantState.AUTO_PROGRESS_COMPLETED:
				m_SlotOn.gameObject.SetActive(true);
				SetSlotAlpha(true);
				break;

			case eAutoEnchantState.AUTO_PROGRESS_CURRENT:
				m_SlotOn.gameObject.SetActive(true);
				SetSlotAlpha(true);
				tweenAlpha.Play(true);
				break;


			case eAutoEnchantState.AUTO_POSSIBLE:
			case eAutoEnchantState.AUTO_PROGRESS_NONRESERVED:
				m_SlotOn.gameObject.SetActive(false);
				SetSlotAlpha(false);
				break;
		}
	}

	/// <summary>
	/// Uses the same state table as SetEnchantSlot but never restarts the tween, so the current
	/// step stays at full alpha.
	/// </summary>
	public void StopSlotTween()
	{
		var tweenAlpha = m_SlotOn.GetComponent<TweenAlpha>();
		tweenAlpha.ResetAndStop();

		switch (State)
		{
			case eAutoEnchantState.BEFORE:
				m_SlotOn.gameObject.SetActive(true);
				SetSlotAlpha(false);
				break;

			case eAutoEnchantState.AUTO_PROGRESS_RESERVED:
				m_SlotOn.gameObject.SetActive(false);
				SetSlotAlpha(true);
				break;

			case eAutoEnchantState.AUTO_SELECTED:
			case eAutoEnchantState.AUTO_PROGRESS_COMPLETED:
				m_SlotOn.gameObject.SetActive(true);
				SetSlotAlpha(true);
				break;

			case eAutoEnchantState.AUTO_PROGRESS_CURRENT:
				m_SlotOn.gameObject.SetActive(true);
				SetSlotAlpha(true);
				break;


			case eAutoEnchantState.AUTO_POSSIBLE:
			case eAutoEnchantState.AUTO_PROGRESS_NONRESERVED:
				m_SlotOn.gameObject.SetActive(false);
				SetSlotAlpha(false);
				break;
		}
	}

	private void SetEnchantTryCnt()
	{
		if (State == eAutoEnchantState.AUTO_PROGRESS_COMPLETED || State == eAutoEnchantState.AUTO_PROGRESS_CURRENT)
		{
			m_EnchantTryCnt.text = string.Format(DBManager.Instance.GetText("ui_item_autoenc_number"), TryCnt);
		}
		else
		{
			m_EnchantTryCnt.text = string.Empty;
		}
	}

	private void SetNext()
	{
		// Steps LINE_END1 and LINE_END2 and the last step never draw a connector. For example,
		// step 10 hides it whatever its state.
		if (Step == LINE_END1 || Step == LINE_END2 || m_isLast)
		{
			m_NextLine.SetActive(false);
			return;
		}

		if (State == eAutoEnchantState.BEFORE || State == eAutoEnchantState.AUTO_POSSIBLE || State == eAutoEnchantState.AUTO_PROGRESS_NONRESERVED)
		{
			m_NextLine.SetActive(false);
			return;
		}

		m_NextLine.SetActive(true);
	}

	private void OnClickAutoEnchantStep()
	{
		m_ActionTarget.OnClickAutoEnchantStep(Step);
	}
}

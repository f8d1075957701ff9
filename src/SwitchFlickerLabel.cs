/*
 * Flickers one label through a list of strings using a single tweener. StartPlay stores the
 * strings, shows the first at full value and plays forward. A forward finish waits m_StayTimeSec
 * and then plays backward. A backward finish reports CurIdx, moves to the next string with
 * wraparound, sets the label, and plays forward again.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 간판 전등 점멸 효과(라벨 문자열 바꾸기)
/// </summary>
//==========================================================
public class SwitchFlickerLabel : MonoBehaviour
{
	//==========================================================
	// init in inspector
    public UITweener m_Tweener;
	public UILabel m_Label;
	public float m_StayTimeSec = 1f;

	//==========================================================
	public System.Action<int> OnFlickeredFunc { get; set; }

	//==========================================================
	// properties
	public int CurIdx { get; private set; }
	public string[] StrValues { get; private set; }

	//==========================================================
	void Awake() {
		m_Tweener.onFinished = OnFinished;
	}

	//==========================================================
	public void StartPlay(params string[] values)
	{
		StrValues = values;
		gameObject.SetActive(true);
		Stop();

		// init and play
		m_Tweener.Play(true);
		m_Tweener.Reset();
	}

	public void Stop(bool bPrintFirstValue = true) {
		CancelInvoke();
		CurIdx = 0;

		// alpha 1이 되게
		m_Tweener.Sample(1f, false);
		m_Tweener.enabled = false;
		
		// The first string is printed only when requested and when StrValues has entries. Stop may
		// run before StartPlay, when StrValues is still null.
		if(bPrintFirstValue == true && StrValues != null && StrValues.Length > 0)
			m_Label.text = StrValues[0];
	}

	//==========================================================
	void OnFinished(UITweener tween) {
		if(tween.direction == AnimationOrTween.Direction.Forward)
		{
			// wait forward alpha to back
			Invoke("FadeOut", m_StayTimeSec);
		}
		else
		{
			if(OnFlickeredFunc != null)
				OnFlickeredFunc(CurIdx);

			// increase index
			if(CurIdx >= StrValues.Length-1)
				CurIdx = 0;
			else
				CurIdx++;

			// 문자열 세팅
			m_Label.text = StrValues[CurIdx];

			// init and play
			m_Tweener.Play(true);
			m_Tweener.Reset();
		}
	}

	void FadeOut() {
		m_Tweener.Play(false);
		m_Tweener.Reset();
	}

}

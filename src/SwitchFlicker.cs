/*
 * Flickers a set of tweened objects one after another, like sign lights. StartPlay resets them
 * all, shows the first at its end state and plays it forward. Each forward finish schedules
 * FadeOut after m_StayTimeSec. Each backward finish hides the current object, reports its index,
 * advances CurIdx with wraparound, and plays the next object forward.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 간판 전등 점멸 효과 
/// </summary>
//==========================================================
public class SwitchFlicker : MonoBehaviour
{
	//==========================================================
	// init in inspector
    public UITweener[] m_Tweeners;
	public float m_StayTimeSec = 1f;

	//==========================================================
	public System.Action<int> OnFlickeredFunc { get; set; }

	//==========================================================
	// properties
	public int CurIdx { get; private set; }

	//==========================================================
	void Awake() {
		for(int i=0; i<m_Tweeners.Length; i++) {
			// Every tweener shares OnFinished, which tells forward finishes from backward ones by
			// the tweener's direction.
			m_Tweeners[i].onFinished = OnFinished;
		}
	}

	//==========================================================
	public void StartPlay()
	{
		gameObject.SetActive(true);

		// stop
		Stop();

		var tweener = m_Tweeners[0];

		// init and play
		tweener.Play(true);
		tweener.Reset();
	}

	public void Stop() {
		// CancelInvoke drops a pending FadeOut, so a cycle that was running cannot fade the
		// freshly reset first object.
		CancelInvoke();
		CurIdx = 0;

		for(int i=0; i<m_Tweeners.Length; i++) {

			var t = m_Tweeners[i];

			// first one is not inactive
			if(i == 0) {
				t.gameObject.SetActive(true);
				t.Sample(1f, false);
				t.enabled = false;
			}
			else if(t != m_Tweeners[0]) {
				t.Sample(0f, false);
				t.enabled = false;
				t.gameObject.SetActive(false);
			}
		}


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
			// backward side
			var t = m_Tweeners[CurIdx];
			t.gameObject.SetActive(false);

			// With three tweeners CurIdx runs 0, 1, 2, then back to 0. The callback receives the
			// index of the object just hidden.
			if(OnFlickeredFunc != null)
				OnFlickeredFunc(CurIdx);

			// increase index
			if(CurIdx >= m_Tweeners.Length-1)
				CurIdx = 0;
			else
				CurIdx++;

			// active next one and play
			t = m_Tweeners[CurIdx];
			t.gameObject.SetActive(true);

			// init and play
			t.Play(true);
			t.Reset();
		}
	}

	void FadeOut() {
		var t = m_Tweeners[CurIdx];
		t.Play(false);
		t.Reset();
	}

}

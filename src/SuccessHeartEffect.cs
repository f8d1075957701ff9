using UnityEngine;
using System.Collections;

//==========================================================
/// <summary>
/// 성공시 하트 연출 
/// </summary>
//==========================================================
public class SuccessHeartEffect : MonoBehaviour {
	
	/// <summary>
	/// Sprite names for the two heart looks; both must exist in the atlas of m_HeartImg.
	/// </summary>
	private const string NORMAL_HEART = "hartPink01";
	private const string WHITE_HEART = "hartWhite01";
	
	//하트 이미지
	public UISprite m_HeartImg;
	//연출 횟수
	public int m_ScaleCount = 1;
	
	//최소 크기
	public float m_ScaleMin;
	//최대 크기
	public float m_ScaleMax = 1.0f;
	
	/// <summary>
	/// Seconds waited after the reset before the first scale-up.
	/// </summary>
	public float m_Delay;
	
	//흰 하트 쓰고 있는지 여부
	public bool m_WhiteHeart;
	
	//현재 연출 횟수
	private int m_CurScaleCount;
	
	//하트 연출 끝날시 리턴 메시지
	private System.Action m_OnEndFunc;

	//하트 연출 타점 시점에서 리턴 메시지
	private System.Action m_OnNumPoint;
	
	//==========================================================
	/// <summary>
	/// 하트 연출 시작
	/// </summary>
	//==========================================================	
	public void StartSuccessHeart(System.Action onNumPoint = null, System.Action onEnd = null)
	{
		// Both callbacks replace any left from an earlier run.
		m_OnEndFunc = onEnd;
		m_OnNumPoint = onNumPoint;
		
		// The num-point callback fires at once, before the delay and the tween, and is cleared so
		// it runs at most once per start.
		if (m_OnNumPoint != null)
		{
			m_OnNumPoint();
			m_OnNumPoint = null;
		}

		StartCoroutine(StartScale());
	}

	//==========================================================
	//Coroutine
	IEnumerator StartScale()
	{
		// Count, scale and alpha are reset first, so a restart begins from the start values.
		ResetEffect();
		
		yield return new WaitForSeconds(m_Delay);
		
		StartScaleUp(null);
	}
	
	//==========================================================
	/// <summary>
	/// 하트 연출 앞쪽
	/// </summary>
	//==========================================================
	void StartScaleUp(UITweener tw)
	{
		// Requires TweenScale and TweenAlpha on this same object. The one TweenScale is reused,
		// and its finish handler switches between up and down.
		TweenScale scale = gameObject.GetComponent<TweenScale>();
		scale.onFinished = StartScaleDown;
		scale.from.x = m_ScaleMin;
		scale.from.y = m_ScaleMin;
		scale.to.x = m_ScaleMax;
		scale.to.y = m_ScaleMax;
		scale.Play( true );

		//핑크 -> 뽀샤시 -> 핑크
		if(m_WhiteHeart == true)
		{
			StartCoroutine(SetWhiteHeart());
		}
	}
	
	//==========================================================
	/// <summary>
	/// 하트 연출 후미
	/// </summary>
	//==========================================================
	void StartScaleDown(UITweener tw)
	{
		// Counted when a down half begins; once it reaches m_ScaleCount, this down half is the
		// last one and the alpha fade runs with it. For example, m_ScaleCount 2 gives up, down,
		// up, down, and 0 or 1 give a single cycle.
		m_CurScaleCount++;		//두번 연출하면 두번째는 alpha 처리하여 연출한다
		
		TweenScale scale = gameObject.GetComponent<TweenScale>();
		if(m_CurScaleCount >= m_ScaleCount)
		{
			scale.onFinished = OnEnd;

			//Alpha 적용하는것도 추가
			TweenAlpha alpha = gameObject.GetComponent<TweenAlpha>();
			alpha.Reset();
			alpha.Play( true );
		}
		else
		{
			scale.onFinished = StartScaleUp;
		}
		
		// Plays in reverse, from m_ScaleMax back to m_ScaleMin.
		scale.Play( false );
	}
	
	//==========================================================
	/// <summary>
	/// 하트 배경 전환(연분홍 -> 뽀샤시 -> 연분홍) 
	/// </summary>
	//==========================================================
	IEnumerator SetWhiteHeart()
	{
		// Pink for 0.15 s, white for 0.1 s, then pink again. This runs beside the scale tween and
		// does not wait for it.
		m_HeartImg.spriteName = NORMAL_HEART;

		yield return new WaitForSeconds(0.15f);

		m_HeartImg.spriteName = WHITE_HEART;

		yield return new WaitForSeconds(0.1f);

		m_HeartImg.spriteName = NORMAL_HEART;
	}

	//==========================================================
	/// <summary>
	/// 하트 연출 종료 
	/// </summary>
	//==========================================================
	void OnEnd(UITweener tw)
	{
		// Cleared after the call so a second finish does not repeat it.
		if (m_OnEndFunc != null)
		{
			m_OnEndFunc();
			m_OnEndFunc = null;
		}
	}
	
	//==========================================================
	/// <summary>
	/// 연출 초기화
	/// </summary>
	//==========================================================
	public void ResetEffect()
	{
		m_CurScaleCount = 0;
		
		TweenScale scale = gameObject.GetComponent<TweenScale>();
		scale.Reset();
		
		TweenAlpha alpha = gameObject.GetComponent<TweenAlpha>();
		alpha.Reset();
	}
	
	//==========================================================
	//테스트용
	void OnClickEnd()
	{
		ResetEffect();
		StartSuccessHeart();
	}
}

/*
 * Reveals a card in two phases. SetData loads the card into the content, hides the content and its
 * rarity stars, shapes a cover from the card sprite, and shows a back sprite chosen from the
 * card's Ch_Value. StartFaceUp hides the back, fades the cover over the now visible content and
 * restores the stars. When the cover tween ends, the cover is hidden and the callback given to
 * StartFaceUp runs. PlayNew separately replays the new-card badge tween.
 */
using UnityEngine;
using System;

public class SealedCardBehaviour : MonoBehaviour {
	
	public CardListUIContent m_CardContent;
	public UITexture m_CoverTexture;
	public UISprite m_Back;

	/// <summary>
	/// CoverDelay and CoverDuration read and write the cover's TweenAlpha directly, so set them
	/// before StartFaceUp.
	/// </summary>
	public float CoverDelay {
		get { return m_CoverTexture.GetComponent<TweenAlpha>().delay; }
		set { m_CoverTexture.GetComponent<TweenAlpha>().delay = value; }
	}
	public float CoverDuration {
		get { return m_CoverTexture.GetComponent<TweenAlpha>().duration; }
		set { m_CoverTexture.GetComponent<TweenAlpha>().duration = value; }
	}
	System.Action OnFinishedCoverTwFunc { get; set; }
	
	void Awake()
	{
		// The finish handler is hooked once here. Each reveal swaps only OnFinishedCoverTwFunc.
		m_CoverTexture.GetComponent<TweenAlpha>().onFinished = OnFinishedCoverTw;
	}
	
	void OnFinishedCoverTw(UITweener tween)
	{
		// The cover is switched off when its fade ends so it no longer sits over the card.
		tween.gameObject.SetActive(false);
		if (OnFinishedCoverTwFunc != null) OnFinishedCoverTwFunc();
	}
	
	public void SetData(InvenCard card, bool isNew)
	{
		m_CardContent.CardInfo = card;
		m_CardContent.IsNew = isNew;
		RarityStarsHelper StarsHelper = m_CardContent.GetComponent<RarityStarsHelper>();
		// Stars are hidden in one of two ways: the helper is disabled when it has no Stars object,
		// otherwise the Stars object is deactivated. StartFaceUp undoes whichever was used.
		if (StarsHelper.Stars == null) {
			StarsHelper.enabled = false;
		} else {
			StarsHelper.Stars.gameObject.SetActive(false);
		}
		m_CardContent.PrintText(string.Empty);
		m_CardContent.gameObject.SetActive(false);
		
		// The cover uses the atlas alpha map cut to the card sprite's outer UV rect, so its
		// outline matches the card image.
		m_CoverTexture.mainTexture = m_CardContent.m_ImgSpr.atlas.alphaMap;
		m_CoverTexture.uvRect = m_CardContent.m_ImgSpr.outerUV;
		m_CoverTexture.gameObject.SetActive(false);
	
		m_Back.spriteName = Singleton<ResourceManager>.Instance.GetBoxBackSprName(card.CharInfo.Ch_Value);
		m_Back.gameObject.SetActive(true);
	}
	
	public void StartFaceUp(bool bStopNew = false, System.Action onFinishedCoverTwFunc = null)
	{
		m_Back.gameObject.SetActive(false);
		m_CoverTexture.gameObject.SetActive(true);
		
		// This replaces any earlier callback. Null means nothing runs after the fade.
		OnFinishedCoverTwFunc = onFinishedCoverTwFunc;
		
		TweenAlpha TwAlpha = m_CoverTexture.GetComponent<TweenAlpha>();
		// Play followed by Reset restarts the tween from its start even if it already ran.
		TwAlpha.Play(true);
		TwAlpha.Reset();
		
		CSoundManager.Instance.PlaySound("snd_card_acquire_part2", true);
		m_CardContent.gameObject.SetActive(true);
		
		// With bStopNew, the new badge is held at full alpha and its tween is disabled instead of
		// blinking.
		if (bStopNew && m_CardContent.m_IsNewObj != null) {
			TweenAlpha TwAlpha2 = m_CardContent.m_IsNewObj.GetComponent<TweenAlpha>();
			TwAlpha2.alpha = 1;
			TwAlpha2.enabled = false;				
		}

		RarityStarsHelper StarsHelper = m_CardContent.GetComponent<RarityStarsHelper>();
		if (StarsHelper.Stars == null) {
			StarsHelper.enabled = true;
		} else {
			StarsHelper.Stars.gameObject.SetActive(true);
		}
	}
	
	public void PlayNew()
	{
		// This does nothing unless the card is flagged new and the content has a badge object.
		if (m_CardContent.IsNew && m_CardContent.m_IsNewObj != null) {
			TweenAlpha TwAlpha = m_CardContent.m_IsNewObj.GetComponent<TweenAlpha>();
			TwAlpha.Play(true);
			TwAlpha.Reset();
		}
	}	
}

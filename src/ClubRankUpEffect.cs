/*
 * Plays the rank-up animation for a club level-up or a club building upgrade on top of the
 * RankUpEffect base. Init caches the tweens by their component order on the shared objects and
 * chains them. The background scales in, then lights, blue light and rank text appear, then the
 * text slides, the rank label starts and closing begins, ending in OnEndClose. Both Start methods
 * run Init and Reset first, pick the background through m_eClubLevelupType, set the rank label and
 * play a sound. StartNextEffect reads that type to decide whether the club rank part appears.
 */
using System;
using UnityEngine;


public class ClubRankUpEffect : RankUpEffect
{
	public GameObject ParentBG;
	public GameObject ParentBuildBG;

	public UISprite SprClubBuild;

	public GameObject ParentClubRank;
	public EmblemBehaviour ClubEmblem;

	private static UITweener.OnFinished ui;

	private enum eCLUB_LEVELUP
	{
		NOTHING = -1,
		CLUB = 0,
		BUILD,

		MAX,
	}

	/// <summary>
	/// Kind of effect now running; StartNextEffect shows the club rank part only for CLUB.
	/// </summary>
	eCLUB_LEVELUP m_eClubLevelupType = eCLUB_LEVELUP.NOTHING;

	public override void Init()
	{
		if (!IsInit)
		{
			// Depends on component order: the first TweenScale is the scale-in and the second the
			// scale-out, and the position tweens are in, slide and out in that order, so
			// reordering them in the prefab swaps the animations.
			TweenScale[] tmpTwScale = m_BgObj.GetComponents<TweenScale>();
			m_TwScaleBgIn = tmpTwScale[0];
			m_TwScaleBgOut = tmpTwScale[1];

			m_TwAlphaBg = m_BgObj.GetComponent<TweenAlpha>();
			m_TwRotLights = m_LightsObj.GetComponent<Tween360Rotation>();

			TweenPosition[] tmpTwPos = m_RankTxtObj.GetComponents<TweenPosition>();
			m_TwPosRankTxtIn = tmpTwPos[0];
			m_TwPosRankTxtSlide = tmpTwPos[1];
			m_TwPosRankTxtOut = tmpTwPos[2];

			TweenScale[] tmpTwScaleLabel = m_RankLabelObj.GetComponents<TweenScale>();
			m_TwScaleRankLabelIn = tmpTwScaleLabel[0];
			m_TwScaleRankLabelOut = tmpTwScaleLabel[1];
			m_TwAlphaRankLabel = m_RankLabelObj.GetComponent<TweenAlpha>();
			m_TwColorRankLabel = m_RankLabelObj.GetComponent<TweenColor>();

			// 이펙트 연결 설정
			m_TwScaleBgIn.onFinished = delegate (UITweener tw)
			{
				// Short delay before the rest of the effect; StartNextEffect is invoked by name,
				// so renaming it breaks the chain.
				Invoke("StartNextEffect", 0.1f);
			};

			// Rank 이미지가 열리면
			m_TwPosRankTxtIn.onFinished = delegate (UITweener tw)
			{
				m_TwPosRankTxtSlide.Play(true);
				// Play followed by Reset restarts the tween from its beginning.
				m_TwPosRankTxtSlide.Reset();

				Invoke("StartRankLabelEffect", 0.2f);
			};

			// Rank 이미지가 움직이면.
			m_TwPosRankTxtSlide.onFinished = delegate (UITweener tw)
			{
				m_TwPosRankTxtOut.Play(true);
				m_TwPosRankTxtOut.Reset();

				// Closing starts as soon as the slide ends, while the text's out move is still
				// playing.
				StartClose();
			};

			// Rank 이미지가 사라지면
			m_TwPosRankTxtOut.onFinished = delegate (UITweener tw)
			{
				// Hides the rank text once it has moved out.
				tw.gameObject.SetActive(false);
			};

			// BG가 꺼질때 끝나는 함수를 불러준다.
			m_TwScaleBgOut.onFinished = OnEndClose;


			IsInit = true;
		}
	}

	public void StartClubBuildEffect(eCLUBBUILD eBuild, int rank, Action onEndFunc = null)
	{
		Init();

		gameObject.SetActive(true);

		// Reset cancels pending Invoke calls, so delayed steps from an earlier effect cannot fire
		// into this one.
		Reset();

		this.m_eClubLevelupType = eCLUB_LEVELUP.BUILD;

		this.ParentBG.gameObject.SetActive(false);
		this.ParentBuildBG.gameObject.SetActive(true);

		// The building sprite depends on both the building type and the rank.
		this.SprClubBuild.spriteName = Singleton<ResourceManager>.Instance.GetPopupClubBuildSpriteName(eBuild, rank);

		this.OnEndFunc = onEndFunc;

		this.m_BgObj.SetActive(true);
		this.m_TwScaleBgIn.Play(true);
		this.m_TwScaleBgIn.Reset();

		this.m_TwAlphaBg.Play(true);
		this.m_TwAlphaBg.Reset();

		this.m_RankLabel.text = rank.ToString();

		CSoundManager.Instance.PlaySound("snd_upgrade_rankup", true);
	}

	public void StartClubLevelupEffect(int rank, Action onEndFunc = null)
	{
		Init();

		gameObject.SetActive(true);
		
		Reset();

		this.m_eClubLevelupType = eCLUB_LEVELUP.CLUB;

		this.ParentBG.gameObject.SetActive(true);
		this.ParentBuildBG.gameObject.SetActive(false);

		this.OnEndFunc = onEndFunc;

		this.m_BgObj.SetActive(true);
		this.m_TwScaleBgIn.Play(true);
		this.m_TwScaleBgIn.Reset();

		this.m_TwAlphaBg.Play(true);
		this.m_TwAlphaBg.Reset();

		this.m_RankLabel.text = rank.ToString();

		// The emblem is drawn from the player's own club.
		this.ClubEmblem.SetData(Singleton<ClubManager>.Instance.MyClub.Club);

		CSoundManager.Instance.PlaySound("snd_upgrade_rankup", true);
	}

	protected override void Reset()
	{
		CancelInvoke();

		m_BgObj.SetActive(false);
		m_LightsObj.SetActive(false);
		m_RankTxtObj.SetActive(false);

		m_TwScaleBlueLight.gameObject.SetActive(false);

		this.ParentBG.gameObject.SetActive(false);
		this.ParentBuildBG.gameObject.SetActive(false);

		this.ParentClubRank.SetActive(false);

		m_RankLabelObj.SetActive(false);
		m_RankLabel.text = string.Empty;

		// Reassigned on each Reset so the label's colour tween starts whenever its fade finishes.
		m_TwAlphaRankLabel.onFinished = delegate (UITweener tw)
		{
			m_TwColorRankLabel.Play(true);
			m_TwColorRankLabel.Reset();
		};
	}

	protected override void StartNextEffect()
	{
		m_LightsObj.SetActive(true);
		m_TwRotLights.Play(true);
		m_TwRotLights.Reset();

		m_TwScaleBlueLight.gameObject.SetActive(true);
		m_TwScaleBlueLight.Play(true);
		m_TwScaleBlueLight.Reset();

		m_RankTxtObj.SetActive(true);
		m_TwPosRankTxtIn.Play(true);
		m_TwPosRankTxtIn.Reset();

		// Only the club level-up shows the club rank part with the emblem.
		if (this.m_eClubLevelupType == eCLUB_LEVELUP.CLUB)
		{
			ParentClubRank.SetActive(true);
		}
	}
}

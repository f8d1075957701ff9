/*
 * Shows a skill card that slides through a chain of position tweens and then hides itself again.
 * Awake adds up the tween timings into CardMoveTotalTime and hooks the end-of-chain callback.
 * SetBattleSkillEffect needs SkillCard to be set first. It fills in the card image, frame, pattern
 * colour and skill name, puts the object back at the first tween's start, and replays the chain.
 * When the chain ends, the bubble children are destroyed, the position is reset and the object is
 * deactivated.
 */
using UnityEngine;

public class CBattleSkill : MonoBehaviour
{
	public CListTween TwPosListTween;
	public UITexture TexCard;
	public UISprite SprFrameBG;
	public UILabel LabelSkillName;
	public UISprite SprPattern;

	public int SkillIndex { get; set; }
	public Card SkillCard;

	#region Element Color Array : Cur, Red, Blue, Green, Yellow, Purple
	/// <summary>
	/// Indexed by the card's element cast to int, so element values must lie in 0 to 5; index 0 is
	/// plain white.
	/// </summary>
	public readonly Color[] arElementColors = { Color.white, new Color (1f, 0.22f, 0.12f), new Color (0.24f, 0.69f, 1f), new Color (0.63f, 1f, 0.12f), new Color (1f, 0.96f, 0.33f), new Color (0.47f, 0.35f, 1f) };
	#endregion

	#region Private Variables
	private Transform m_transform;
	private const float c_fPlusDelay = 0.3f;

	public float CardMoveTotalTime { get; set; }

	public Transform m_BubbleParent;
	#endregion Private Variables

	#region MonoBehaviour Methods
	private void Awake ()
	{
		m_transform = transform;

		foreach (UITweener twItem in TwPosListTween.TweenList)
		{
			// Example: tweens with delay 0.2 and duration 0.5, and with delay 0 and duration 0.4,
			// give 1.1 seconds; the extra 0.3 below makes it 1.4.
			CardMoveTotalTime += twItem.delay + twItem.duration;
		}

		CardMoveTotalTime += c_fPlusDelay;

		TwPosListTween.AddAction (0, MoveTexCard);
		TwPosListTween.EndListTween = EndTwPosListTween;
	}
	#endregion MonoBehaviour Methods

	#region Public Methods
	public void SetBattleSkillEffect ()
	{
		gameObject.SetActive (true);

		SetCardInfo ();
		SetSkillInfo ();

		InitTweenPosition ();
		// Init runs first, then the object is placed at the first tween's from position, so the
		// replay does not start from where the last run ended.
		InitPosition ();

		TwPosListTween.Replay ();
	}
	#endregion Public Methods

	#region Private Methods
	private void SetCardInfo ()
	{
		TexCard.enabled = false;

		string CardImgKeyName = Singleton<ResourceManager>.Instance.GetCardImageCSName (SkillCard.data);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad (TexCard.gameObject, CardImgKeyName, typeof(UITexture), eASSETSHADER.NONE);

		SprFrameBG.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName (SkillCard.data.CharInfo.Ch_Element, SkillCard.data.CharInfo.Ch_Value, false, false);
		SprPattern.color = arElementColors [(int)SkillCard.data.CharInfo.Ch_Element];

		CSoundManager.Instance.PlaySkillElementSound (SkillCard.data.CharInfo.Ch_Element);
	}

	private void SetSkillInfo ()
	{
		Skill SkillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill (SkillCard.data.CharInfo.Skill_Main_ID);

		LabelSkillName.text = SingletonBehaviour<DBManager>.Instance.GetText (SkillInfo.Sk_na_id_Symbol);
		LabelSkillName.color = arElementColors [(int)SkillCard.data.CharInfo.Ch_Element];
	}

	private void InitTweenPosition ()
	{
		TwPosListTween.Init ();
	}

	private void InitPosition ()
	{
		m_transform.localPosition = TwPosListTween.TweenList [0].GetComponent<TweenPosition> ().from;
	}

	private void MoveTexCard ()
	{
	}

	private void EndTwPosListTween (CListTween listtween)
	{
		// 버블 이펙트 면 삭제
		foreach (Transform Child in m_BubbleParent)
		{
			Destroy (Child.gameObject);
		}

		// Resetting here means the next SetBattleSkillEffect starts from the first tween's start
		// position.
		InitTweenPosition ();
		InitPosition ();
		gameObject.SetActive (false);
	}
	#endregion Private Methods
}

/*
 * Plays a short popup with a manager's character image and skill bar, then hides itself. Open
 * starts the in tweens; when the first in tween finishes, the out tweens start, and when the first
 * out tween finishes the object is deactivated. For CT characters it then loads the gacha
 * sub-scene or plays a deferred spirit stone reward. While it is enabled, it is registered with
 * AppBackButtonManager.
 */
using UnityEngine;

public class ManagerUseSkillPopup : MonoBehaviour
{
	public UITexture m_CharacterImg;
	public SkillBarInfoPopup m_SkillBarInfoPopup;
	
	public GameObject m_MainObj;
	public GameObject m_BottomObj;

	bool m_IsInit = false;
	int m_CharID = 0;

	TweenPosition[] m_InTweens = new TweenPosition[2];
	TweenPosition[] m_OutTweens = new TweenPosition[2];
	
	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}
	
	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}
	
	void Awake()
	{
		Init();
	}
	
	/// <summary>
	/// Each tweened object must have at least two TweenPosition components: the first is used for
	/// tweening in and the second for tweening out. Only the main object's tweens get callbacks, so
	/// its timing drives the whole sequence.
	/// </summary>
	void Init()
	{
		if(m_IsInit)
			return;

		{
			TweenPosition[] twns = m_MainObj.GetComponents<TweenPosition>();
			m_InTweens[0] = twns[0]; m_OutTweens[0] = twns[1];
		}

		{
			TweenPosition[] twns = m_BottomObj.GetComponents<TweenPosition>();
			m_InTweens[1] = twns[0]; m_OutTweens[1] = twns[1];
		}
		
		m_InTweens[0].onFinished = delegate
		{
			StartOutTween();
		};

		m_OutTweens[0].onFinished = delegate
		{
			OnFinishOutTween();
		};
		
		m_IsInit = true;
	}

	void StartOutTween()
	{
		for( int i = 0; i < m_OutTweens.Length; ++i )
		{
			m_OutTweens[i].Play(true);
			m_OutTweens[i].Reset();
		}

		CSoundManager.Instance.PlayCharActionSound( m_CharID, false );
	}

	void OnFinishOutTween()
	{
		gameObject.SetActive(false);

		Character charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(m_CharID);

		if (charInfo == null) return;
		if (charInfo.Ch_Position != eChPosition.CT) return;

		// 메니저 감독상이 메니저를 대체했다면
		if (Singleton<MsgOverScenesManager>.Instance.HasMsg("GachaBySkill"))
		{
			SubSceneManager.Instance.LoadSubScene(eSUBSCENE.GACHA, 
				MenuMain.instance.AnchorTrans, 
				null,
				MenuMain.instance.MainSceneRootTrans.gameObject);
		}
		// 관리 화면에서 강화 연출 중 메니저를 대체했다면. 강화 연출이 끝난 후 보여준다.
		else if(ManagementMain.Instance != null && ManagementMain.Instance.SpiritStoneProduceID != 0)
		{
			// The stone is built before SpiritStoneProduceID is cleared below, so the reward
			// callback still has it, and the cleared ID keeps it from being shown twice.
			SpiritStone productStone = new SpiritStone(0, ManagementMain.Instance.SpiritStoneProduceID,1,false);

			ManagementMain.Instance.StartStoneAni( () =>
			    {
                    MsgBoxManager.Instance.MsgBoxReward.OpenSpiritStoneReward(productStone, "ui_item_manage_skill");
			    });
			ManagementMain.Instance.SpiritStoneProduceID = 0;
		}
	}

	public void Open(int charID, int charLv, int skID, int skLv)
	{
		m_CharID = charID;

		Init();
		
		// The out tweens are disabled so that a previous run cannot keep playing while the in
		// tweens start.
		for( int i = 0; i < m_OutTweens.Length; ++i )
			m_OutTweens[i].enabled = false;

		for( int i = 0; i < m_InTweens.Length; ++i )
		{
			m_InTweens[i].Play(true);
			m_InTweens[i].Reset();
		}

		gameObject.SetActive(true);
		
		Character charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(charID);
		string szCardImageCSName = Singleton<ResourceManager>.Instance.GetCardImageCSName( charInfo );
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_CharacterImg.gameObject, szCardImageCSName, typeof(UITexture), eASSETSHADER.NONE);
		m_SkillBarInfoPopup.SetSkillInfoPopup(skID, charLv, skLv);
	}

	public void AppBackButtonClick()
	{
        
	}
}

/*
 * Renders one collection row: a title, one page of character slots from the collection's player
 * list, and either a paging bar or a reward block. SetData stores the info and state, renders page
 * 0, and shows paging when the reward rate is zero or less and the reward block otherwise. The
 * page buttons play the character tween forward, and its finish handler re-renders the slots for
 * the new CurPage. The get button sends a reward request for the collection key, and the story
 * button forwards to the panel's popup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CollectionListItem : MonoBehaviour
{
    /// <summary>
    /// Slots per page and also the stride into ColPlayerInfoList and the card array, so page 1
    /// starts at index 14.
    /// </summary>
    private const int CntPerPage = 14;

    public UILabel m_TitleLabel;
    public UILabel m_CompleteLabel;
    public UILabel m_RewardValueLabel;
    public List<CollectionListCharacter> m_Characters;

    public TweenAlphaGroup m_TwAlphaCharacters;

    public GameObject m_PageObj;
    public UIButton m_PrevPageBtn;
    public UIButton m_NextPageBtn;
    public UILabel m_PageLabel;
    public GameObject m_RewardParentObj;
    public TweenAlphaGroup m_RewardBodyTw;
    public TweenAlphaGroup m_RewardTxtTw;
    public TweenAlphaGroup m_RewardCompleteEffTw;
    public GameObject m_GetCheckObj;

    public GameObject m_Endline2;

    private static readonly Color CompleteColor = new Color(0.701960814f, 0.9960784f, 0.003921569f);
    private static readonly Color NotCompleteColor = new Color(0.9921569f, 0.9254902f, 0.560784340f);

    public Collection CollectionInfo { get; private set; }
    public BasicCollection StateInfo { get; private set; }

    private bool m_IsLeaderEvolutioned = false;
    private int CurPage { get; set; }
    private int MaxPage { get; set; }

    private bool m_IsInit = false;

    /// <summary>
    /// Wires the tween callbacks once; the two reward tweens restart each other on finish, so the
    /// completion effect and the reward text alternate in a loop.
    /// </summary>
    private void Init()
    {
        if (m_IsInit == false)
        {
            m_RewardCompleteEffTw.onFinished = (tween) =>
            {
                m_RewardTxtTw.Play(true);
                m_RewardTxtTw.Reset();
            };
            m_RewardTxtTw.onFinished = (tween) =>
            {
                m_RewardCompleteEffTw.Play(true);
                m_RewardCompleteEffTw.Reset();
            };
            m_TwAlphaCharacters.onFinished = (tween) =>
            {
                // Only a forward play's finish, started by the page buttons, re-renders the slots
                // and schedules the reverse play; the reverse play from FadeInCharacters ends here
                // with nothing further.
                if (tween.direction == AnimationOrTween.Direction.Forward)
                {
                    RenderCharacters();

                    // Invoked by name so the page handlers can CancelInvoke it when the user pages
                    // again before it runs.
                    Invoke("FadeInCharacters", 0.1f);

                }
            };
            m_IsInit = true;
        }
    }
    public void FadeInCharacters()
    {
        m_TwAlphaCharacters.Play(false);
        m_TwAlphaCharacters.Reset();
    }

    public void SetData(Collection info, BasicCollection state)
    {
        Init();

        CollectionInfo = info;
        // Without saved state a fresh record with 28 zero card bytes is used, so every slot
        // renders as not collected and card[0] reads 0.
        if (state == null)
        {
            state = new BasicCollection();
            state.id = info.Key;
            state.card = new byte[7 * 4];
        }
        StateInfo = state;

        m_TitleLabel.text = DBManager.Instance.GetText(info.Col_Team_Id_Symbol);
        m_IsLeaderEvolutioned = (state.card[0] == 2);

        CurPage = 0;
        MaxPage = 0;
        m_PageObj.SetActive(false);
        var isComplete = RenderCharacters();
        if (info.Col_Rewordrate <= 0)
        {
            // Zero-based last page: 30 players gives (30 - 1) / 14 = 2, so three pages; 14 or
            // fewer gives 0 and the paging bar stays hidden.
            MaxPage = (info.GetPlayerCnt() - 1) / CntPerPage;
            if (MaxPage > 0)
            {
                m_PageObj.SetActive(true);
                RenderPage();
            }
            m_CompleteLabel.text = string.Empty;
            m_RewardParentObj.SetActive(false);

            var cnt = 0;
            // cnt ends as the index of the last active slot, and each active slot hides its
            // evolution label's parent.
            for (int i = 0; i < m_Characters.Count; i++)
            {
                if (m_Characters[i].gameObject.activeSelf == true)
                {
                    cnt = i;
                    m_Characters[i].m_EvolutionLabel.transform.parent.gameObject.SetActive(false);
                }
            }
            // The second end line shows when the last active slot index is 7 or more, or when
            // there is more than one page.
            if (cnt >= 7 || MaxPage > 0)
            {
                if (this.m_Endline2 != null)
                {
                    this.m_Endline2.SetActive(true);
                }
            }
        }
        else
        {
            m_RewardParentObj.SetActive(true);
            m_CompleteLabel.color = (isComplete) ? CompleteColor : NotCompleteColor; ;

            // The text depends on reward: 0 formats the achievement text with the title, any other
            // value shows the reward-gained text.
            if (isComplete)
            {
                m_CompleteLabel.color = CompleteColor;
                m_CompleteLabel.text = (state.reward == 0) ? string.Format(DBManager.Instance.GetText("ui_collection_achieve"), m_TitleLabel.text) : DBManager.Instance.GetText("ui_collection_reward_gain");
            }
            else
            {
                m_CompleteLabel.color = NotCompleteColor;
                m_CompleteLabel.text = string.Format(DBManager.Instance.GetText("ui_collection_advertisement"), m_TitleLabel.text, info.Col_Rewordrate);
            }
            m_RewardValueLabel.text = info.Col_Rewordrate.ToString();
            // Only reward == 1 counts as already received for the reward visuals.
            SetRewardState(isComplete, state.reward == 1);
        }
    }

    /// <summary>
    /// Clamped at 0; RenderPage updates buttons and label at once, while the slots are re-rendered
    /// only when the forward tween play finishes.
    /// </summary>
    private void OnClickPrevPageBtn()
    {
        CurPage = Mathf.Max(0, CurPage - 1);
        RenderPage();
        m_TwAlphaCharacters.RefreshWidgetList();
        CancelInvoke("FadeInCharacters");
        m_TwAlphaCharacters.Play(true);
        m_TwAlphaCharacters.Reset();
    }
    private void OnClickNextPageBtn()
    {
        CurPage = Mathf.Min(MaxPage, CurPage + 1);
        RenderPage();
        m_TwAlphaCharacters.RefreshWidgetList();
        CancelInvoke("FadeInCharacters");
        m_TwAlphaCharacters.Play(true);
        m_TwAlphaCharacters.Reset();
    }

    /// <summary>
    /// Fills each slot from the player list at CntPerPage * CurPage + i and hides slots past its
    /// end. Returns false when info or state is missing; otherwise true unless a shown slot has a
    /// zero card byte and a nonzero Col_Player_N. Only the current page's entries are checked.
    /// </summary>
    private bool RenderCharacters()
    {
        var collectionInfo = CollectionInfo;
        var stateInfo = StateInfo;

        if (collectionInfo == null || StateInfo == null)
        {
            return false;
        }

        var playerPos = 0;
        var bIsCompleteCollection = true;
        for (int i = 0; i < m_Characters.Count; i++)
        {
            playerPos = CntPerPage * CurPage + i;
            if (collectionInfo.ColPlayerInfoList.Length <= playerPos)
            {
                m_Characters[i].gameObject.SetActive(false);
            }
            else
            {
                m_Characters[i].SetData(ref collectionInfo.ColPlayerInfoList[playerPos], stateInfo.card[playerPos]);
                if (stateInfo.card[playerPos] == 0 && collectionInfo.ColPlayerInfoList[playerPos].Col_Player_N != 0)
                {
                    bIsCompleteCollection = false;
                }
            }
        }

        return bIsCompleteCollection;
    }
    private void RenderPage()
    {
        // Previous is enabled above page 0 and next below MaxPage; the label is one-based, so
        // CurPage 0 of MaxPage 2 reads 1 / 3.
        EnablePageBtn(m_PrevPageBtn, CurPage > 0);
        EnablePageBtn(m_NextPageBtn, MaxPage > CurPage);
        m_PageLabel.text = string.Format("[FEC534]{0}[-] / {1}", CurPage + 1, MaxPage + 1);
    }
    private void EnablePageBtn(UIButton btn, bool bEnable)
    {
        // With the collider off the button takes no clicks, and its child widgets drop to 0.3
        // alpha.
        btn.collider.enabled = bEnable;

        foreach (var widget in btn.GetComponentsInChildren<UIWidget>())
        {
            widget.alpha = bEnable ? 1f : 0.3f;
        }
    }

    private void SetRewardState(bool bComplete, bool isGetted)
    {
        // The tweens are stopped first so the fixed alphas set below are not overwritten by a
        // running tween.
        m_RewardBodyTw.enabled = false;
        m_RewardTxtTw.enabled = false;
        m_RewardCompleteEffTw.enabled = false;

        if (bComplete)  //완료
        {
            if (isGetted)
            {
                m_RewardCompleteEffTw.gameObject.SetActive(false);
                m_RewardBodyTw.alpha = 1f;
                m_RewardTxtTw.alpha = 1f;
                m_GetCheckObj.SetActive(true);
            }
            else
            {
                // Complete but unclaimed: the effect tween starts the alternating loop set up in
                // Init, with the reward text starting at alpha 0.
                m_RewardCompleteEffTw.gameObject.SetActive(true);
                m_RewardCompleteEffTw.Play(true);
                m_RewardCompleteEffTw.Reset();
                m_RewardTxtTw.alpha = 0f;
                m_GetCheckObj.SetActive(false);
            }
        }
        else  //완료 못함
        {
            // When claimed, complete or not, the reward is fully opaque with the check mark shown;
            // unclaimed and incomplete is dimmed to 0.3.
            if (isGetted)
            {
                m_RewardCompleteEffTw.gameObject.SetActive(false);
                m_RewardBodyTw.alpha = 1f;
                m_RewardTxtTw.alpha = 1f;
                m_GetCheckObj.SetActive(true);
            }
            else
            {
                m_RewardCompleteEffTw.gameObject.SetActive(false);
                m_RewardBodyTw.alpha = 0.3f;
                m_RewardTxtTw.alpha = 0.3f;
                m_GetCheckObj.SetActive(false);
            }
        }
    }
    private void OnClickGetBtn()
    {
        var csReward = new CS_CollectionReward();
        csReward.id = CollectionInfo.Key;
        NetworkManager.Instance.ReqSendMsg(csReward, false);
    }
    private void OnClickStoryBtn()
    {
        if (MenuMain.instance != null &&
            MenuMain.instance.CollectionPanel.gameObject.activeSelf == true)
        {
            MenuMain.instance.CollectionPanel.OpenCollectionPopup(CollectionInfo, m_IsLeaderEvolutioned);
        }
    }
}

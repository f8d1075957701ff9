/*
 * Base class for card thumbnails in the team formation screen. It holds the card and flags that
 * subclasses set in Init, and opens card info on a click or long press. It also runs a moving mode
 * for rearranging the team. SetMoving(true) turns on the moving visuals and dragging, brings the
 * thumb forward in z and adds a UIPanel. Through the static PrevMovingThumb, it lets only one
 * thumb move at a time, and SetMoving(false) undoes each step. Other helpers run slide and fade
 * tweens, test horizontal closeness, and rebuild chain-effect icons.
 */
using UnityEngine;
using System.Collections;

public class MenuCardThumbBase : MonoBehaviour
{
    /// <summary>
    /// Largest horizontal gap at which IsMoveCollider reports a hit.
    /// </summary>
    private const float c_fDistance = 40f;

    public GameObject AceMarkObject;
    public GameObject MovingParentObj;
    public UIFrameAnimation MovingAni;
    public GameObject MovingNoticeLabelObj;
    public UIDragObjectLimit DragObj;
    public GameObject SprTexCard;

    public UILabel LabelLevel;
    public Transform ParentWeatherImmunity;
    public UISprite SprWeatherImmunity;

    // 체인 효과 아이콘들
    public UIGrid ChainEffGrid;

    // 추방모 진입불가토큰 침입시 쓰는 레이어
    public TweenAlpha TwAlphaInvalidEnter;

    /// <summary>
    /// X stored by SetColliderPos and compared in IsMoveCollider.
    /// </summary>
    public float ColliderPosX { get; set; }

    public InvenCard m_InvenCard;
    public Match m_MatchInfo;
    public int m_nPos;
    public int m_nIndex;
    protected bool m_bAce;
    protected bool m_bFriend;
    public bool m_bUser;
    protected bool m_bForum;
    
    protected Transform mTrans;

    public System.Action EndMoveOutAction;

    /// <summary>
    /// Gets the cached Transform.
    /// </summary>

    public Transform cachedTransform { get { if (mTrans == null) mTrans = base.transform; return mTrans; } }

    /// <summary>
    /// Moving mode is defined by whether MovingParentObj is active.
    /// </summary>
    public bool IsMoving
    {
        get { return MovingParentObj.activeSelf; }
    }

    /// <summary>
    /// Shared by all thumbs; holds the last thumb put into moving mode.
    /// </summary>
    public static MenuCardThumbBase PrevMovingThumb { get; private set; }
    public static void ClearPrevMovingThumb() { PrevMovingThumb = null; }

    /// <summary>
    /// Does nothing here; subclasses copy the arguments into the fields.
    /// </summary>
    public virtual void Init(InvenCard card, int pos, int idx, bool ace, bool friend, bool bUser, eWEATHER eMatchWeather, bool bForum = true, Match match = null)
    {   
    }

    public virtual void CopyAndFadeOut(float fMove, float fTime)
    {
        // Clones the card image under the same parent, one depth lower so it draws behind the
        // original.
        GameObject go = Instantiate(SprTexCard, transform.position, Quaternion.identity) as GameObject;    
        go.transform.parent = transform.parent;
        go.transform.localScale = SprTexCard.transform.localScale;
        go.GetComponent<UISprite>().depth = SprTexCard.GetComponent<UISprite>().depth - 1;

        Vector3 pos = go.transform.localPosition + Vector3.right * fMove;

        // The clone slides fMove to the right while fading to zero, and EndCopyFadeOut destroys it
        // when the slide ends.
        TweenPosition Tw = TweenPosition.Begin(go, fTime, pos);
        Tw.onFinished = EndCopyFadeOut;

        TweenAlpha alpha = TweenAlpha.Begin(go, fTime, 0);
    }

    protected void EndCopyFadeOut(UITweener Tween)
    {
        Destroy(Tween.gameObject);
    }


    public void RefreshCardImg()
    {
        if (m_InvenCard != null)
        {
            UISprite CardImg = SprTexCard.GetComponent<UISprite>();
            ResourceManager.Instance.SetCharThumbnailImgSpr(CardImg, m_InvenCard);
        }
    }

    public void MoveFadeOut(GameObject TargetObject, float fMove, float fTime)
    {
        Vector3 pos = TargetObject.transform.localPosition;
        // Begin is given the current position, and then from and to are overwritten so the object
        // slides in from fMove to the right back to where it is.
        TweenPosition Tw = TweenPosition.Begin(TargetObject, fTime, pos);
        Tw.Reset();
        Tw.from = TargetObject.transform.localPosition + Vector3.right * fMove;
        Tw.to = TargetObject.transform.localPosition;
        Tw.onFinished = EndMoveFadeOut;
        // Fades the group in from 0 to 1 over the same time.
        TweenAlphaGroup alpha = TweenAlphaGroup.Begin(TargetObject, fTime, 1f);
        alpha.Reset();
        alpha.alpha = 0f;
        alpha.from = 0;
        alpha.to = 1;
        alpha.onFinished = EndAlphaFadeOut;
    }

    protected void EndMoveFadeOut(UITweener Tween)
    {
        // Clearing onFinished stops this callback from firing again if the tween replays.
        Tween.onFinished = null;
        if (EndMoveOutAction != null)
        {
            EndMoveOutAction();
        }
    }

    protected void EndAlphaFadeOut(UITweener Tween)
    {
        // Removes only the tween component, not the object.
        Destroy(Tween);
    }


    void OnClickThumb()
    {
        // Non-user cards and thumbs already moving open info; a click on an idle user card starts
        // moving mode instead.
        if (m_bUser == false || IsMoving)
            OpenInfoPopup();
        else
            SetMoving(true);
    }

    void OnLongPressThumb()
    {
        OpenInfoPopup();
    }

    void OpenInfoPopup()
    {
        if (m_bUser)
            MsgBoxManager.Instance.CardInfoPopup.Open(m_InvenCard, false, true);
        else
            MsgBoxManager.Instance.CardInfoPopup.Open(m_InvenCard, false, true, null, true, false, false, false, m_bForum, false, m_bAce ? m_MatchInfo : null);
    }

    public void SetColliderPos(float PosX)
    {
        ColliderPosX = PosX;
    }
    public bool IsMoveCollider(float FriendPosX)
    {
        float fDist = Mathf.Abs(ColliderPosX - FriendPosX);

        // E.g. a collider at 100 and a friend at 135 are 35 apart, which is within 40, so this
        // returns true.
        if (fDist <= c_fDistance)
            return true;

        return false;
    }

    // 체인 효과 아이콘들, 끄기
    void ClearChainEff()
    {
        Transform itemParentTrans = ChainEffGrid.transform;
        for (int i = 0; i < itemParentTrans.childCount; i++)
        {
            Transform itemTrans = itemParentTrans.GetChild(i);

            itemTrans.gameObject.SetActive(false);
        }
    }

    public void UpdateChainEff(TeamFormation userTeam, InvenCard friendCard, ArrayList rivalCardList, bool bIncludePVP = true)
    {
        ClearChainEff();

        // Empty slots and other players' thumbs keep every icon off.
        if (m_InvenCard != null && m_bUser)    // 자신의 덱이면서 빈 슬롯이 아닐 때
        {
            m_InvenCard.CalcChainEff(userTeam, friendCard, rivalCardList, true, bIncludePVP);

            Transform itemParentTrans = ChainEffGrid.transform;
            foreach (EffectDB effectInfo in m_InvenCard.ChainEffList)
            {
                // Icon children must be named after each effect's Key.
                itemParentTrans.Find(effectInfo.Key.ToString()).gameObject.SetActive(true);
            }

            ChainEffGrid.Reposition();  // 스프라이트가 모두 같지만 다를 수도 있으니
        }
    }

    void InitMovingAni()
    {
        // Frame events are registered once; later calls see a nonzero count and skip this.
        if (MovingAni.GetFrameEventCnt() == 0)
        {
            // The notice label is hidden at frame 4 and shown again at frame 7.
            MovingAni.SetFrameEvent(4, () => { MovingNoticeLabelObj.SetActive(false); });
            MovingAni.SetFrameEvent(7, () => { MovingNoticeLabelObj.SetActive(true); });
        }
    }

    public void SetMoving(bool flag)
    {
        InitMovingAni();

        if (flag == true)
        {
            // 이미 옴직이고 있고 다른 오브젝트라면
            if (PrevMovingThumb != null && PrevMovingThumb.gameObject != this.gameObject)
            {
                PrevMovingThumb.SetMoving(false);
            }
            PrevMovingThumb = this;

            MovingParentObj.SetActive(true);
            MovingNoticeLabelObj.SetActive(true);
            MovingAni.Reset();

            Vector3 localPos = this.cachedTransform.localPosition;
            // A z of -1 brings the moving thumb forward; it goes back to 0 when moving ends.
            localPos.z = -1;
            cachedTransform.localPosition = localPos;

            // A panel is added only if none exists; it is destroyed when moving ends.
            UIPanel uiPanel = this.GetComponent<UIPanel>();
            if (uiPanel == null)
            {
                uiPanel = this.gameObject.AddComponent<UIPanel>();
            }

            DragObj.enabled = true;

            // 스크롤 혼동을 방시하기 위해 OnDragStart에서 스크롤을 꺼버리기 때문에 
            // 드래그 오브젝트를 껐다 켠다..
            this.gameObject.SetActive(false);
            this.gameObject.SetActive(true);

            if (MenuMain.instance != null)
            {
                // When the main menu exists, the formation view also resets its drag object for
                // the moving thumb.
                MenuMain.instance.teamformationView.ResetMovThumbDragObjectSafe();
            }
        }
        else
        {
            // The off path reverses every step of the on path: the animation, the visuals, the z,
            // the panel and dragging.
            MovingAni.enabled = false;
            MovingAni.gameObject.SetActive(false);
            MovingParentObj.SetActive(false);

            Vector3 localPos = this.cachedTransform.localPosition;
            localPos.z = 0;
            cachedTransform.localPosition = localPos;
            
            UIPanel uiPanel = this.gameObject.GetComponent<UIPanel>();
            if (uiPanel != null)
            {
                Destroy(uiPanel);
            }

            DragObj.enabled = false;
        }
    }

    // 추방전 진입불가토큰 침입
    public void SetShowInvalid(bool bShow)
    {
        if (TwAlphaInvalidEnter != null)
        {
            //같은 오브젝트의 TweenAlpha일 경우 enable버그가 존재하므로, 껐다 켠다.
            TwAlphaInvalidEnter.gameObject.SetActive(bShow);
            TwAlphaInvalidEnter.Initialize();
            TwAlphaInvalidEnter.Reset();
            TwAlphaInvalidEnter.Play(true);

            // After the restart, the tween component's enabled state follows bShow.
            TwAlphaInvalidEnter.enabled = bShow;
        }
    }
}

using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

///////////////////////////////////////////////////////////////
// 소유 카드 리스트 UI
///////////////////////////////////////////////////////////////
public class CardListUI : MonoBehaviour
{
    // 정렬 카테고리
    public enum eSortCategory
    {
        /// <summary>
        /// Each name must match a child object under ListBox and the name of its option button.
        /// Start looks these up by option.ToString(), and OnClickSortOptionBtn parses the button
        /// name with Enum.Parse.
        /// </summary>
        FAVORITE = 1,   // 배치, 관심, Element
        GET = 2,        // 배치, 생성날짜, 카드 핸들, Element
        ELEMENT = 3,    // 배치, Element, Value, 진화단계, ID
        LV = 4,         // 배치, Lv, Element
        POW = 5,        // 배치, POW, Element
        TEC = 6,        // 배치, TEC, Element
        PHY = 7,        // 배치, PHY, Element
        SPD = 8,        // 배치, SPD, Element
        COST = 9,       // 배치, Cost, Element
        RARITY = 10,    // 배치, Value, Element, 진화단계, ID
        ROLE = 11,      // 배치, eChRole, Element
        SPECIAL = 12,   // 배치, 스페셜 여부, Element
        CLOVER = 13,    // 배치, 네잎클로버 수, Element
        SUIT = 14      // 배치, 수트, Element
    }
    // 정렬 타입
    public enum eSortType
    {
        /// <summary>
        /// The values must stay exactly 1 and -1. Compare multiplies by them, and
        /// OnClickSortTypeBtn flips direction by negating the value.
        /// </summary>
        HIGH = 1,
        LOW = -1
    }
    // PRIME 필터 카테고리
    public enum ePrimeFilterCategory
    {
        /// <summary>
        /// PLAYER, MANAGER and SPECIAL must equal the names of the prime filter button objects,
        /// because OnClickPrimeFilterBtn parses btnObj.name. NONE means no prime filter is applied.
        /// </summary>
        NONE = 0,
        PLAYER = 1,
        MANAGER,
        SPECIAL
    }
    // 속성 필터 카테고리
    public enum eFilterCategory
    {
        All = 0,
        Fire = 1,
        Electric = 2,
        Wind = 3,
        Light = 4,
        Darkness = 5
    }

    // Color
    private static Color m_SelectedCategoryColor = new Color(0.30588236f, 0.8235294f, 0.99607843f); // 77d2ffFF

    // 기억하는 이전 정렬
    private static eSortCategory m_PrevSortCategory = eSortCategory.ELEMENT; // 속성순 정렬이 초기값
    /// <summary>
    /// Static, so the value is shared by every CardListUI and survives after a screen is closed.
    /// </summary>
    private static eSortType m_PrevSortType = eSortType.HIGH; // 내림차순 정렬이 초기값

    // 콘텐츠 프리팹
    public GameObject m_ContentPrefab;
    // 카드 콘텐츠 리스트
    public List<CardListUIContent> m_CardContentList;

    // 정렬 옵션 리스트
    public GameObject m_SortOptionListObj;
    public UIButton m_SortCategoryBtn;
    public UIButton m_SortTypeBtn;
    public UISprite m_SortTypeBtnHighLowIcon;

    // 카드 수 텍스트
    public UILabel m_CardCntLabel;

    // PRIME 필터
    public UIImageButton m_ManagerPrimeFilterBtn;
    public UIImageButton m_SpecialPrimeFilterBtn;
    public UIImageButton m_OpenPrimeFilterBtn;
    public UISprite m_SelectedPrimeFilterIcon;

    // 속성 필터
    public UICheckbox m_AllFilterBtn;
    public UICheckbox m_FireFilterBtn;
    public UICheckbox m_WindFilterBtn;
    public UICheckbox m_ElectricFilterBtn;
    public UICheckbox m_LightFilterBtn;
    public UICheckbox m_DarknessFilterBtn;

    // 애니메이션 루트
    public SimpleComeOutBehaviour m_ComeOutPrimeFilterBtnRoot;
    public SimpleComeOutBehaviour m_ComeOutFilterRadioBtnRoot;

    // 카드 리스트 UI 관련
    public UILabel m_PageLabel;
    public UIButton m_PrevBtn;
    public UIButton m_NextBtn;
    public UIDraggablePanel m_ScrollPanel;

    // 캐싱된 전체 리스트
    private List<InvenCard> m_CachedCardList = new List<InvenCard>();
    // 현재 필터링된 카드 리스트
    private List<InvenCard> m_FilteredCardList = new List<InvenCard>();
    // 현재 열람중인 페이지
    private int m_CurPage = 1;
    // 현재 정렬 정보
    private eSortCategory m_SortCategory = m_PrevSortCategory;
    /// <summary>
    /// Both sort fields are copied from the static last-used values when the component is
    /// constructed, so a new list reopens with the previous sort.
    /// </summary>
    private eSortType m_SortType = m_PrevSortType;
    // 정렬 거르기 타입
    private bool m_IsExcludeManager = false;
    private bool m_IsExcludeSpecial = false;
    // 현재 페이지
    public int CurPage 
    {
        get
        {
            return m_CurPage;
        }
        private set
        {
            int maxPage = MaxPage;

            // Clamping to MaxPage first and to 1 second means an empty list (MaxPage 0) still
            // lands on page 1. In that case both buttons are disabled, because 1 > 1 and 1 < 0 are
            // both false.
            m_CurPage = Mathf.Min(maxPage, value);
            m_CurPage = Mathf.Max(1, m_CurPage);

            m_PrevBtn.SetEnableWithOtherWidgets(m_CurPage > 1, true);
            m_NextBtn.SetEnableWithOtherWidgets(m_CurPage < maxPage, true);

            // Every assignment re-renders, even when the value does not change; RefreshPage relies
            // on this.
            Render(true);
        }
    }
    // 최대 페이지
    public int MaxPage
    {
        get
        {
            // This is ceiling division. For example, 23 cards with 10 slots gives 2 + 1 = 3 pages,
            // while an empty list gives 0 pages. CardCntPerPage must not be zero.
            return m_FilteredCardList.Count / CardCntPerPage + (m_FilteredCardList.Count % CardCntPerPage > 0 ? 1 : 0);
        }
    }
    // 현재 페이지의 첫 카드 인덱스
    private int StartIdx
    {
        get
        {
            // For example, page 3 with 10 slots starts at index 20.
            return (CurPage - 1) * CardCntPerPage;
        }
    }
    // 한 페이지 당 카드 수
    public int CardCntPerPage
    {
        get
        {
            // Page size is the number of content slots in the scene, not a constant.
            return m_CardContentList.Count;
        }
    }
    // 현재 Sort Category
    public eSortCategory SortCategory
    {
        get { return m_SortCategory; }
    }
    // 로드 여부
    public bool IsLoaded { get; private set; }
    // 시작 여부
    public bool IsStarted { get; private set; }
    // PRIME 필터 카테고리
    public ePrimeFilterCategory CurPrimeFilterCategory { get; private set; }
    // 속성 필터 카테고리
    public eFilterCategory CurFilterCategory { get; private set; }
    // 관리소속 거르기
    public bool IsExcludeManager
    {
        get
        {
            return m_IsExcludeManager;
        }
        set
        {
            // Only the button state changes here. The list is refiltered at the next
            // BuildFilterdCardList.
            m_IsExcludeManager = value;
            m_ManagerPrimeFilterBtn.SetEnableWithColor(!value);
        }
    }
    // 스페셜카드 거르기
    public bool IsExcludeSpecial
    {
        get
        {
            return m_IsExcludeSpecial;
        }
        set
        {
            m_IsExcludeSpecial = value;
            m_SpecialPrimeFilterBtn.SetEnableWithColor(!value);
        }
    }
    // 콘텐츠 탭 했을 때 액션
    public Action<CardListUIContent> OnClickContentFunc { private get; set; }
    // 콘텐츠 롱프레스 했을 때 액션
    public Action<CardListUIContent> OnLongPressContentFunc { private get; set; }
    // 정렬 했을 때 액션
    public Action<eSortCategory> OnSortFunc { private get; set; }

    /// <summary>
    /// The m_SortFuncDic initializer runs before this body, so the dictionary exists by the time
    /// entries are added. Each eSortCategory must be registered here before SortList runs.
    /// </summary>
    public CardListUI()
    {
        // 정렬 함수 등록
        m_SortFuncDic.Add(eSortCategory.FAVORITE, SortByFavorite);
        m_SortFuncDic.Add(eSortCategory.GET, SortByGet);
        m_SortFuncDic.Add(eSortCategory.ELEMENT, SortByElementWithDeployed);
        m_SortFuncDic.Add(eSortCategory.LV, SortByLv);
        m_SortFuncDic.Add(eSortCategory.POW, SortByPow);
        m_SortFuncDic.Add(eSortCategory.TEC, SortByTec);
        m_SortFuncDic.Add(eSortCategory.PHY, SortByPhy);
        m_SortFuncDic.Add(eSortCategory.SPD, SortBySpd);
        m_SortFuncDic.Add(eSortCategory.COST, SortByCost);
        m_SortFuncDic.Add(eSortCategory.RARITY, SortByValueWithDeployed);
        m_SortFuncDic.Add(eSortCategory.ROLE, SortByRole);
        m_SortFuncDic.Add(eSortCategory.SPECIAL, SortBySpecial);
        m_SortFuncDic.Add(eSortCategory.CLOVER, SortByClover);
        m_SortFuncDic.Add(eSortCategory.SUIT, SortBySuit);
    }

    void Awake()
    {
        // 등장, 닫기 애니메이션 완료 시 콜백
        m_ComeOutPrimeFilterBtnRoot.OnEndOpenFunc = () =>
        {
            // Awake chains the two panels so that closing one opens the other. The collider is
            // turned off once a panel rests open, and turned back on before each open or close
            // call.
            m_ComeOutPrimeFilterBtnRoot.collider.enabled = false;
        };
        m_ComeOutPrimeFilterBtnRoot.OnEndCloseFunc = FadeInFilter;

        m_ComeOutFilterRadioBtnRoot.OnEndOpenFunc = () =>
        {
            // The open-prime-filter button tween starts only after the element filter has finished
            // opening.
            PlayTwOpenPrimeFilterBtn();
            m_ComeOutFilterRadioBtnRoot.collider.enabled = false;
        };
        m_ComeOutFilterRadioBtnRoot.OnEndCloseFunc = FadeInPrimeFilter;
    }
    // Use this for initialization
    public void Start()
    {
        // 1번재만 시작
        if (IsStarted == true)
            return;
        else
            IsStarted = true;

        // 정렬 카테고리 텍스트 초기화
        if (m_SortCategoryStrDic.Count == 0)
        {
            // Texts are filled once per instance. Every eSortCategory needs an entry, because the
            // option loop and RefreshSortCategoryBtn index the dictionary directly.
            m_SortCategoryStrDic.Add(eSortCategory.FAVORITE, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_good")); // "관심"
            m_SortCategoryStrDic.Add(eSortCategory.GET, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_get")); // "획득"
            m_SortCategoryStrDic.Add(eSortCategory.ELEMENT, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_attribute")); // "속성"
            m_SortCategoryStrDic.Add(eSortCategory.LV, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_level")); // "레벨"
            m_SortCategoryStrDic.Add(eSortCategory.POW, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_pow")); // "POW"
            m_SortCategoryStrDic.Add(eSortCategory.TEC, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_tec")); // "TEC"
            m_SortCategoryStrDic.Add(eSortCategory.PHY, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_phy")); // "PHY"
            m_SortCategoryStrDic.Add(eSortCategory.SPD, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_spd")); // "SPD"
            m_SortCategoryStrDic.Add(eSortCategory.COST, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_cost")); // "코스트"
            // RARITY has no text; RefreshSortCategoryBtn shows the Stars object instead.
            m_SortCategoryStrDic.Add(eSortCategory.RARITY, string.Empty);
            m_SortCategoryStrDic.Add(eSortCategory.ROLE, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_role")); // "역할"
            m_SortCategoryStrDic.Add(eSortCategory.SPECIAL, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_special")); // "특화"
            m_SortCategoryStrDic.Add(eSortCategory.CLOVER, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_clover_title")); // "네잎클로버"
            m_SortCategoryStrDic.Add(eSortCategory.SUIT, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_suit")); // "수트"
        }

        // 정렬 옵션 버튼 초기화
        var listBox = m_SortOptionListObj.transform.FindChild("ListBox");
        listBox.FindChild("TitleLabel").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array");
        foreach (eSortCategory option in Enum.GetValues(typeof(eSortCategory)))
        {
            // ListBox must contain a child named after each eSortCategory, each with a Label
            // child.
            var label = listBox.FindChild(option.ToString()).FindChild("Label").GetComponent<UILabel>();
            if (label != null)
                label.text = m_SortCategoryStrDic[option];
        }

        // 콘텐츠 리스트 초기화
        foreach (var content in m_CardContentList)
        {
            content.IsOnCardListUI = true;
            // Content clicks and long presses are sent to this object by message, so they reach
            // OnClickContent and OnLongPressContent.
            content.GetComponent<UIButtonMessage>().target = gameObject;
            content.GetComponent<UIButtonMessageForLongPress>().target = gameObject;
        }

        // 드래그 완료 시 콜백
        m_ScrollPanel.onDragFinished = OnDragFinished;
        // Once the page fade finishes, the panel is moved back to its origin, undoing any drag
        // offset.
        m_ScrollPanel.GetComponent<TweenAlpha>().onFinished = tween =>
        {
            m_ScrollPanel.ResetPositionOrigin();
        };
            
        // 호출
        Init();

        // 튜토리얼 나갔을 시 any 상태로 초기화
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
            SingletonBehaviour<TutorialManager>.Instance.Initialize();
    }

    // 초기화
    public void Init()
    {
        // This reads m_SortCategoryStrDic, which is filled only in Start. Calling Init before
        // Start throws KeyNotFoundException.
        RefreshSortCategoryBtn();
        RefreshSortTypeBtn();

        // 로드
        LoadFromInven();
    }

    private void OnDragFinished()
    {
        // 페이지 넘기기 액션 체크
        var deltaPos = m_ScrollPanel.transform.localPosition - m_ScrollPanel.OriginPos;
        // Drags of 50 units or less count as taps and snap back. A leftward drag (negative x) goes
        // to the next page.
        if (Mathf.Abs(deltaPos.x) > 50)
        {
            // At the first or last page the swipe falls through to the reset below.
            if (deltaPos.x < 0)
            {
                if (CurPage < MaxPage)
                {
                    OnClickNextBtn();
                    return;
                }
            }
            else
            {
                if (CurPage > 1)
                {
                    OnClickPrevBtn();
                    return;
                }
            }
        }

        // 패널 원상태로 변경
        m_ScrollPanel.ResetPositionOrigin();
    }

    // 현재 페이지를 UI에 출력
    public void Render(bool bIncludePage = true)
    {
        int startIdx = StartIdx;
        int curIdx = 0;
        for (int i = 0; i < CardCntPerPage; ++i)
        {
            curIdx = startIdx + i;
            // Slots past the end get null. For example, page 3 of 23 cards with 10 slots shows
            // cards 20 to 22 and leaves seven slots empty.
            var card = m_FilteredCardList.Count > curIdx ? m_FilteredCardList[curIdx] : null;

            m_CardContentList[i].Render(card);
        }

        if (bIncludePage)
            m_PageLabel.text = string.Format("{0} / {1}", CurPage, MaxPage);
    }

    // 이전 페이지 액션
    private void OnClickPrevBtn()
    {
        OnChangePage(-1);
    }
    // 다음 페이지 액션
    private void OnClickNextBtn()
    {
        OnChangePage(1);
    }

    // 페이지 증감 인수에 따른 액션
    private void OnChangePage(int diff)
    {
        var prePage = CurPage;

        CurPage += diff;

        // The CurPage setter clamps the page, so at either end the page stays the same and no
        // slide or fade plays.
        if (prePage != CurPage)
        {
            var twPos = m_ScrollPanel.GetComponent<TweenPosition>();
            var twAlpah = m_ScrollPanel.GetComponent<TweenAlpha>();

            // The magnitude of from.x is kept and only its sign follows diff, so the slide comes
            // from the side matching the page direction.
            var speed = Mathf.Abs(twPos.from.x);
            twPos.from.x = speed * diff;
            twPos.Play(true);
            twPos.Reset();

            twAlpah.Play(true);
            twAlpah.Reset();
        }
    }

    //-----------------------------------------------------------------
    // 인벤토리로부터 로드
    //-----------------------------------------------------------------
    public void LoadFromInven(bool bResetPage = true)
    {
        // Clear runs over the inventory itself, not the cache, so every card's TargetContent is
        // reset. The cache then becomes a fresh copy of the inventory's card references; cards
        // added or removed later only show after another load.
        Clear();

        // 캐쉬
        m_CachedCardList = new List<InvenCard>(Singleton<Inventory>.Instance.Cards.Values);

        // 필터링
        RefreshFilter(bResetPage);

        // The filter and sort are reapplied with the current settings before the count label is
        // updated.
        m_CardCntLabel.text = Singleton<Inventory>.Instance.CardCntStr;

        IsLoaded = true;
    }

    //-----------------------------------------
    // 비교 룰
    //-----------------------------------------
    // ID, SortType에 따른 비교
    private int Compare<T>(T a, T b, eSortType? sortType = null) where T : IComparable<T>
    {
        // Because the result is b.CompareTo(a) times the sort type, HIGH (1) puts larger values
        // first and LOW (-1) puts smaller values first. For example, a=5 and b=3 with HIGH gives
        // 3.CompareTo(5) * 1 = -1, so 5 comes first; with LOW the result is +1 and 3 comes first.
        // When sortType is omitted, the user's current direction applies.
        if (sortType.HasValue == false)
            sortType = m_SortType;

        // 오름 || 내림 정렬
        return b.CompareTo(a) * (int)sortType;
    }

    // 배치 카드 위로
    private int SortyByDeployed(InvenCard a, InvenCard b)
    {
        // Deployed counts as 1 and undeployed as 0, always compared as HIGH, so deployed cards
        // stay on top in both sort directions.
        return Compare(a.CardListRenderData.IsDeployed ? 1 : 0, b.CardListRenderData.IsDeployed ? 1 : 0, eSortType.HIGH);
    }

    // ID에 따른 비교
    private int SortByID(InvenCard a, InvenCard b)
    {
        // The last tie-break is always HIGH, so among otherwise equal cards the larger ID comes
        // first whichever direction the user picked.
        return Compare(a.ID, b.ID, eSortType.HIGH);
    }

    // Value에 따른 비교
    private int SortByValue(InvenCard a, InvenCard b)
    {
        int result = Compare(a.TotalValue, b.TotalValue);

        // 진화단계
        if (result == 0)
            result = Compare(a.CharInfo.GetCurEvolStep(true), b.CharInfo.GetCurEvolStep(true));

        return result != 0 ? result : SortByID(a, b);
    }

    // Element에 따른 비교
    private int SortByElement(InvenCard a, InvenCard b)
    {
        int result = Compare((int)a.CharInfo.Ch_Element, (int)b.CharInfo.Ch_Element);

        return result != 0 ? result : SortByValue(a, b);
    }

    // 관심등록 순
    private int SortByFavorite(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        if (result == 0)
        {
            // 관심등록
            result = Compare(a.Favorite, b.Favorite);

            // 2순위
            if (result == 0)
                result = SortByElement(a, b);
        }

        return result;
    }

    // 획득 순
    private int SortByGet(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        if (result == 0)
        {
            result = Compare(a.CreateDate, b.CreateDate);
            if (result == 0)
            {
                result = Compare(a.Handle, b.Handle);
                if (result == 0)
                {
                    result = SortByElement(a, b);
                }
            }
        }

        return result;
    }
    // 배치, Total Value, 속성, 진화단계, ID 순 비교
    private int SortByValueWithDeployed(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        if (result == 0)
        {
            result = Compare(a.TotalValue, b.TotalValue);
            if (result == 0)
            {
                result = Compare((int)a.CharInfo.Ch_Element, (int)b.CharInfo.Ch_Element);
                if (result == 0)
                {
                    result = Compare(a.CharInfo.GetCurEvolStep(true), b.CharInfo.GetCurEvolStep(true));
                    if (result == 0)
                        result = SortByID(a, b);
                }
            }
        }

        return result;
    }

    // 속성, 배치 카드 Value에 따른 비교
    private int SortByElementWithDeployed(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        if (result == 0)
        {
            result = SortByElement(a, b);
        }

        return result;
    }

    // 레벨 순
    private int SortByLv(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        // 레벨
        if (result == 0)
        {
            result = Compare(a.Lv, b.Lv);

            // 2순위
            if (result == 0)
                result = SortByElement(a, b);
        }

        return result;
    }

    // POW 순
    private int SortByPow(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        // POW
        if (result == 0)
        {
            result = Compare(a.POW, b.POW);

            // 2순위
            if (result == 0)
                result = SortByElement(a, b);
        }

        return result;
    }

    // TEC 순
    private int SortByTec(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        if (result == 0)
        {
            result = Compare(a.TEC, b.TEC);

            // 2순위
            if (result == 0)
                result = SortByElement(a, b);
        }

        return result;
    }

    // PHY 순
    private int SortByPhy(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        // PHY
        if (result == 0)
        {
            result = Compare(a.PHY, b.PHY);

            // 2순위
            if (result == 0)
                result = SortByElement(a, b);
        }

        return result;
    }

    // SPD 순
    private int SortBySpd(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        // SPD
        if (result == 0)
        {
            result = Compare(a.SPD, b.SPD);

            // 2순위
            if (result == 0)
                result = SortByElement(a, b);
        }

        return result;
    }

    // 코스트 순
    private int SortByCost(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        // 코스트
        if (result == 0)
        {
            result = Compare(a.CharInfo.Ch_Cost, b.CharInfo.Ch_Cost);

            // 2순위
            if (result == 0)
                result = SortByElement(a, b);
        }

        return result;
    }

    // 역할 순
    private int SortByRole(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        if (result == 0)
        {
            result = Compare((int)a.CharInfo.Ch_Role, (int)b.CharInfo.Ch_Role);

            // 2순위
            if (result == 0)
                result = SortByElement(a, b);
        }

        return result;
    }

    // 특화 순
    private int SortBySpecial(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        if (result == 0)
        {
            result = Compare(a.CharInfo.IsSpecial, b.CharInfo.IsSpecial);

            // 2순위
            if (result == 0)
                result = SortByElement(a, b);
        }

        return result;
    }

    // 네잎클로버 순
    private int SortByClover(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        // 네잎클로버
        if (result == 0)
        {
            result = Compare(a.CloverCntWithSkinInc, b.CloverCntWithSkinInc);

            // 2순위
            if (result == 0)
                result = SortByElement(a, b);
        }

        return result;
    }

    // 날씨 순
    private int SortByWeather(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        // 날씨
        if (result == 0)
        {
            eChPosition aPos = a.CharInfo.Ch_Position;
            eChPosition bPos = b.CharInfo.Ch_Position;
            int aWeather = aPos.IsManager() ? -1 : a.CharInfo.Ch_Weather_immune1;
            int bWeather = bPos.IsManager() ? -1 : b.CharInfo.Ch_Weather_immune1;
            result = Compare(aWeather, bWeather);

            // 2순위
            if (result == 0)
                result = SortByElement(a, b);
        }

        return result;
    }

    //수트 순
    private int SortBySuit(InvenCard a, InvenCard b)
    {
        int result = SortyByDeployed(a, b);

        if (result == 0)
        {
            result = Compare(a.SuitID, b.SuitID);
             // 2순위
            if (result == 0)
                result = SortByElement(a, b);
        }
        return result;
    }

    // List 정렬, bAfterProcess는 카드리스트정렬 항목 갱신 여부 
    private void SortList(bool bAfterProcess = true, bool bResetPage = true)
    {
        // List.Sort is not stable, so the order of equal cards depends only on how far each
        // comparer's tie-break chain goes. Every eSortCategory needs an entry in m_SortFuncDic; a
        // missing key throws KeyNotFoundException here.
        m_FilteredCardList.Sort(m_SortFuncDic[m_SortCategory]);

        // After Process
        if (bAfterProcess == true)
        {
            // 정렬 카테고리 갱신
            m_CachedCardList.ForEach(c =>
            {
                // The print category is set on the whole cached list, not just the filtered list,
                // so cards hidden by a filter show the same stat when they reappear.
                c.CardListRenderData.PrintCategory = m_SortCategory;
            });

            // 정렬 액션
            if (OnSortFunc != null)
                OnSortFunc(m_SortCategory);
        }

        // 페이지 재설정
        if (bResetPage)
            ResetPage();
        // 현 페이지 렌더링 갱신
        else
            RefreshPage();
    }

    // 정렬 카테고리별 비교 함수
    private Dictionary<eSortCategory, Comparison<InvenCard>> m_SortFuncDic = new Dictionary<eSortCategory, Comparison<InvenCard>>();

    // 페이지 리셋
    private void ResetPage()
    {
        CurPage = 1;
    }
    // 페이지 갱신
    private void RefreshPage()
    {
        // Assigning the page to itself runs the setter, which re-clamps the page to the new
        // MaxPage and redraws it. This matters after the filtered list shrinks.
        CurPage = CurPage;
    }

    // 메모리 초기화
    private void Clear()
    {
        // IsLoaded stays false until LoadFromInven finishes.
        IsLoaded = false;

        // Render Data의 Target 컨텐츠 초기화
        foreach (var card in Singleton<Inventory>.Instance.Cards.Values)
            card.CardListRenderData.TargetContent = null;

        m_CachedCardList.Clear();
        m_FilteredCardList.Clear();
    }

    private Dictionary<eSortCategory, string> m_SortCategoryStrDic = new Dictionary<eSortCategory, string>();
    /// <summary>
    /// HIGH, which means descending, uses the align-up sprite, and LOW uses align-down.
    /// </summary>
    private Dictionary<eSortType, string> m_SortTypeBtnSprDic = new Dictionary<eSortType, string>()
        {
            {eSortType.HIGH, "thumb_listBox_alignUp"}, // 내림차순
            {eSortType.LOW, "thumb_listBox_alignDown"} // 오름차순
        };
    // 정렬 카테고리 버튼 갱신
    private void RefreshSortCategoryBtn()
    {
        m_SortCategoryBtn.GetComponentInChildren<UILabel>().text = m_SortCategoryStrDic[m_SortCategory];
        // The Stars object stands in for the empty RARITY label.
        m_SortCategoryBtn.transform.Find("Stars").gameObject.SetActive(m_SortCategory == eSortCategory.RARITY);
    }

    // 정렬 타입 버튼 갱신
    private void RefreshSortTypeBtn()
    {
        m_SortTypeBtnHighLowIcon.spriteName = m_SortTypeBtnSprDic[m_SortType];
    }

    // 컨텐츠 탭 했을 때 액션
    void OnClickContent(GameObject obj)
    {
        if (OnClickContentFunc != null)
            OnClickContentFunc(obj.GetComponent<CardListUIContent>());
    }
    // 컨텐츠 롱프레스 했을 때 액션
    public void OnLongPressContent(GameObject obj)
    {
		// Long presses do nothing while the normal tutorial is running.
		if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
			return;
		
        if (OnLongPressContentFunc != null)
            OnLongPressContentFunc(obj.GetComponent<CardListUIContent>());
        else
        {
            //카드정보를 보기 전 기존에 오픈된 카드 팝업을 닫는다.
            if (obj.GetComponent<FormationUIContent>() != null)
            {
                // The formation's manage popup is closed first, so the card info popup does not
                // open on top of it.
                if (CardManageMain.Instance != null && CardManageMain.Instance.m_FormationTap.gameObject.activeSelf)
                {
                    FormationTap formationTap = CardManageMain.Instance.m_FormationTap.GetComponent<FormationTap>();
                    if (formationTap.m_CardManagePopupUI.IsOpened)
                    {
                        formationTap.m_CardManagePopupUI.Close(true, false);
                    }
                }
            }
            MsgBoxManager.Instance.CardInfoPopup.Open(obj.GetComponent<CardListUIContent>().CardInfo, false, true, this, false, false, true, false, true, false, null);
        }
    }

    // 정렬 카테고리 옵션 클릭 시 액션
    void OnClickSortOptionBtn(GameObject btnObj)
    {
        // The button name must be an exact eSortCategory name; otherwise Enum.Parse throws
        // ArgumentException.
        m_SortCategory = (eSortCategory)Enum.Parse(typeof(eSortCategory), btnObj.name);
        // Stored in the static field so the next CardListUI instance opens with this category.
        m_PrevSortCategory = m_SortCategory;
        OnClickSortOptionCloseBtn();

        RefreshSortCategoryBtn();
        SortList(true, true);
    }

    // 정렬 카테고리 옵션 닫기 버튼 클릭 시 액션
    void OnClickSortOptionCloseBtn()
    {
        m_SortOptionListObj.SetActive(false);
    }

    // 정렬 카테고리 버튼 클릭 시 액션
    void OnClickSortCategoryBtn()
    {
        // OnOff
        m_SortOptionListObj.SetActive(true);
        var sortBtns = m_SortOptionListObj.GetComponentsInChildren<UIButtonMessage>();
        foreach (var b in sortBtns)
        {
            // CloseBtn is skipped because it has no OnCtrls or Label child.
            if (b.name == "CloseBtn")
                continue;

            var isActive = m_SortCategory.ToString() == b.name;
            b.transform.Find("OnCtrls").gameObject.SetActive(isActive);

            var label = b.transform.Find("Label").gameObject;
            var widgets = label.GetComponentsInChildren<UIWidget>();
            foreach (var w in widgets)
                w.color = isActive ? m_SelectedCategoryColor : Color.white;
        }
    }

    // 정렬 타입 버튼 클릭 시 액션
    void OnClickSortTypeBtn()
    {
        // HIGH <-> LOW
        m_SortType = (eSortType)((int)m_SortType * -1);
        m_PrevSortType = m_SortType;

        RefreshSortTypeBtn();
        SortList(true, true);
    }

    // PRIME 필터 비주얼 페이드인 액션
    void FadeInPrimeFilter()
    {
        m_ComeOutPrimeFilterBtnRoot.collider.enabled = true;
        m_ComeOutFilterRadioBtnRoot.collider.enabled = true;

        m_ComeOutPrimeFilterBtnRoot.setOpen();
    }
    // PRIME 필터 비주얼 페이드아웃 액션
    void FadeOutPrimeFilter()
    {
        // 이동 시킨 버튼의 경우, TW Play가 갱신되는 타이밍에 collider가 이 스크립트에서 enable 시킨 것을 다시 껐다가 켜는 로직으로 인해 시작이 안됨
        // 따라서 fade in시 일단 collider를 On 시킴
        m_ComeOutPrimeFilterBtnRoot.collider.enabled = true;
        m_ComeOutFilterRadioBtnRoot.collider.enabled = true;

        m_ComeOutPrimeFilterBtnRoot.setClose();
    }

    // 속성 필터 비주얼 페이드인 액션
    void FadeInFilter()
    {
        m_ComeOutPrimeFilterBtnRoot.collider.enabled = true;
        m_ComeOutFilterRadioBtnRoot.collider.enabled = true;

        m_ComeOutFilterRadioBtnRoot.setOpen();
    }
    // 속성 필터 비주얼 페이드아웃 액션
    void FadeOutFilter()
    {
        // 이동 시킨 버튼의 경우, TW Play가 갱신되는 타이밍에 collider가 이 스크립트에서 enable 시킨 것을 다시 껐다가 켜는 로직으로 인해 시작이 안됨
        // 따라서 fade in시 일단 collider를 On 시킴

        StopTwOpenPrimeFilterBtn();

        // If the element filter is open, closing it starts FadeInPrimeFilter through
        // OnEndCloseFunc set in Awake.
        if (m_ComeOutFilterRadioBtnRoot.IsOpen == true)
        {
            m_ComeOutPrimeFilterBtnRoot.collider.enabled = true;
            m_ComeOutFilterRadioBtnRoot.collider.enabled = true;

            m_ComeOutFilterRadioBtnRoot.setClose();
        }
        else
        {
            var tw = m_ComeOutFilterRadioBtnRoot.GetComponent<TweenPosition>();

            // If the element filter is neither open nor moving and the prime filter is closed, the
            // prime filter is opened directly, since no close callback will arrive.
            if (tw.enabled == false && m_ComeOutPrimeFilterBtnRoot.IsOpen == false)
                FadeInPrimeFilter();
        }
    }

    // 필터 원상태로
    public void InitFilter(bool bResetFilter = true)
    {
        // Prime Filter는 Any
        CurPrimeFilterCategory = ePrimeFilterCategory.NONE;

        // / Element Filter All로 리셋
        if (bResetFilter)
        {
            // The category is set before checking the button. This way the activation callback,
            // and RefreshFilter too, see All.
            CurFilterCategory = eFilterCategory.All;
            // All 체크 되었으면 체크 액션에 의한 refresh filter가 발생하지 않기 때문에 따로 처리함
            if (GetFilterBtn(CurFilterCategory).isChecked == true)
                RefreshFilter();
            else
                CheckFilterBtn(CurFilterCategory);
        }
        else
        {
            RefreshFilter();
        }

        // 필터 아웃
        FadeOutFilter();
    }

    // 관심 속성 카드 열기 버튼 클릭 시 액션
    void OnClickOpenPrimeFilterBtn()
    {
        // 필터 원상태로
        InitFilter();
    }

    // PRIME 필터 버튼 클릭 시 액션.
    void OnClickPrimeFilterBtn(GameObject btnObj)
    {
        FilterPrime((ePrimeFilterCategory)Enum.Parse(typeof(ePrimeFilterCategory), btnObj.name));

        FadeOutPrimeFilter();
    }

    // All 속성 필터 버튼 클릭 시 액션
    void OnActivateAllFilterBtn(bool isChecked)
    {
        // Radio checkboxes also report the uncheck of the previous button. Only the newly checked
        // one refilters, so a switch filters once.
        if(isChecked == true)
            FilterChElement(eChElement.nothing);
    }

    // 불 속성 필터 버튼 클릭 시 액션
    void OnActivateFireFilterBtn(bool isChecked)
    {
        if (isChecked == true)
            FilterChElement(eChElement.fire);
    }

    // 바람 속성 필터 버튼 클릭 시 액션
    void OnActivateWindFilterBtn(bool isChecked)
    {
        if (isChecked == true)
            FilterChElement(eChElement.wind);
    }

    // 전기 속성 필터 버튼 클릭 시 액션
    void OnActivateElectricFilterBtn(bool isChecked)
    {
        if (isChecked == true)
            FilterChElement(eChElement.electric);
    }

    // 빛 속성 필터 버튼 클릭 시 액션
    void OnActivateLightFilterBtn(bool isChecked)
    {
        if (isChecked == true)
            FilterChElement(eChElement.light);
    }

    // 어둠 속성 필터 버튼 클릭 시 액션
    void OnActivateDarknessFilterBtn(bool isChecked)
    {
        if (isChecked == true)
            FilterChElement(eChElement.darkness);
    }

    // 관심 속성 카드 선택 버튼 나가기
    void StopTwOpenPrimeFilterBtn()
    {
        var tw = m_OpenPrimeFilterBtn.GetComponent<TweenPosition>();
        // The button is snapped back to its start position, so the next Play starts from the
        // beginning.
        tw.position = tw.from;
        tw.enabled = false;
    }

    // 관심 속성 카드 선택 버튼 재생
    void PlayTwOpenPrimeFilterBtn()
    {
        var tw = m_OpenPrimeFilterBtn.GetComponent<TweenPosition>();

        tw.Play(true);
        tw.Reset();
    }

    // 특정 보직 출력
    public void FilterChPosition(eChPosition? pos)
    {
        if(pos == null)
        {
            CurFilterCategory = eFilterCategory.All;
        }
        else
        {
            // Only SP, TR and CT switch the prime filter to MANAGER. Any other position leaves
            // both filter categories as they were.
            switch(pos.Value)
            {
            case eChPosition.SP:
            case eChPosition.TR:
            case eChPosition.CT:
                CurPrimeFilterCategory = ePrimeFilterCategory.MANAGER;
                CurFilterCategory = eFilterCategory.All;
                break;
            }
        }

        // This list is built directly, without CheckFilter, so IsExcludeSpecial, the element
        // filter and the prime filter are not applied. Note that && binds tighter than || in the
        // condition below. Manager status here comes from Ch_Position.IsManager(), not from
        // Ch_Sorttype_Enum.
        m_FilteredCardList.Clear();
        foreach (var card in m_CachedCardList)
        {
            // 거르기 조건
            // 1. pos가 null이고 관리 소속 제외 활성화면 모든 선수카드
            // 2. pos가 null이고 관리 소속 제외 비활성화면 하고 모든 카드
            // 3. pos와 같아야함
            if (pos == null && IsExcludeManager == true && card.CharInfo.Ch_Position.IsManager() == false ||
                pos == null && IsExcludeManager == false ||
                card.CharInfo.Ch_Position == pos)
            {
                m_FilteredCardList.Add(card);
            }
        }

        SortList();
    }

    // 필터 조건 체크
    bool CheckFilter(InvenCard card)
    {
        // 관리소속, 스페셜 거르기
        if ((IsExcludeManager == true && card.CharInfo.Ch_Sorttype_Enum == eChSortType.MANAGER) ||
           (IsExcludeSpecial == true && card.CharInfo.Ch_Sorttype_Enum == eChSortType.SPECIAL_CARD))
            return false;

        // prime 필터
        if (CurPrimeFilterCategory != ePrimeFilterCategory.NONE)
        {
            // PLAYER is only a default; the switch below always overwrites it, because NONE never
            // reaches this block.
            eChSortType sortType = eChSortType.PLAYER;
            switch (CurPrimeFilterCategory)
            {
                case ePrimeFilterCategory.PLAYER:
                    sortType = eChSortType.PLAYER;
                    break;
                case ePrimeFilterCategory.MANAGER:
                    sortType = eChSortType.MANAGER;
                    break;
                case ePrimeFilterCategory.SPECIAL:
                    sortType = eChSortType.SPECIAL_CARD;
                    break;
            }
            if (card.CharInfo.Ch_Sorttype_Enum != sortType)
                return false;
        }
        // 원소 필터
        if (CurFilterCategory != eFilterCategory.All)
        {
            // All is skipped above, so the element here is always a real element.
            eChElement element = FilterCategoryToElement(CurFilterCategory);
            if (card.CharInfo.Ch_Element != element)
                return false;
        }

        return true;
    }

    // 필터링 리스트 생성
    void BuildFilterdCardList()
    {
        m_FilteredCardList.Clear();
        foreach (var card in m_CachedCardList)
        {
            if (CheckFilter(card)) 
                m_FilteredCardList.Add(card);
        }
    }

    // 관심 속성 카드 필터링
    void FilterPrime(ePrimeFilterCategory category, bool bResetPage = true)
    {
        CurPrimeFilterCategory = category;

        // 관심 속성 카드 아이콘 갱신
        string spriteName = null;
        switch (category)
        {
            case ePrimeFilterCategory.PLAYER:
                spriteName = "thumb_listBox_tab_player";
                break;
            case ePrimeFilterCategory.MANAGER:
                spriteName = "thumb_listBox_tab_manager";
                break;
            case ePrimeFilterCategory.SPECIAL:
                spriteName = "thumb_listBox_tab_special";
                break;
        }
        // NONE leaves the icon showing the last prime category.
        if (spriteName != null)
        {
            m_SelectedPrimeFilterIcon.spriteName = spriteName;
            m_SelectedPrimeFilterIcon.MakePixelPerfect();
        }

        // 필터링
        BuildFilterdCardList();
        SortList(true, bResetPage);
    }

    // 카드 속성 전환
    public static eFilterCategory ElementToFilterCategory(eChElement element)
    {
        // nothing, and any element not listed, map to All.
        var category = eFilterCategory.All;
        switch (element)
        {
            case eChElement.fire:
                category = eFilterCategory.Fire;
                break;
            case eChElement.wind:
                category = eFilterCategory.Wind;
                break;
            case eChElement.electric:
                category = eFilterCategory.Electric;
                break;
            case eChElement.light:
                category = eFilterCategory.Light;
                break;
            case eChElement.darkness:
                category = eFilterCategory.Darkness;
                break;
        }

        return category;
    }

    // 필터 속성 전환
    public static eChElement FilterCategoryToElement(eFilterCategory category)
    {
        // All, and any unlisted category, map to nothing.
        var element = eChElement.nothing;
        switch (category)
        {
            case eFilterCategory.Fire:
                element = eChElement.fire;
                break;
            case eFilterCategory.Wind:
                element = eChElement.wind;
                break;
            case eFilterCategory.Electric:
                element = eChElement.electric;
                break;
            case eFilterCategory.Light:
                element = eChElement.light;
                break;
            case eFilterCategory.Darkness:
                element = eChElement.darkness;
                break;
        }

        return element;
    }

    // Element 기준으로 리스트 필터
    void FilterChElement(eChElement element, bool bResetPage = true)
    {
        CurFilterCategory = ElementToFilterCategory(element);

        // 필터링
        BuildFilterdCardList();
        SortList(true, bResetPage);
    }

    // 현재 필터로 리스트 필터
    private void RefreshFilter(bool bResetPage = true)
    {
        // The round trip keeps All: All maps to nothing, and nothing maps back to All.
        FilterChElement(FilterCategoryToElement(CurFilterCategory), bResetPage);
    }

    // 속성 필터 버튼 리턴
    public UICheckbox GetFilterBtn(eFilterCategory category)
    {
        UICheckbox curBtn = null;
        switch (category)
        {
            case eFilterCategory.All:
                curBtn = m_AllFilterBtn;
                break;
            case eFilterCategory.Fire:
                curBtn = m_FireFilterBtn;
                break;
            case eFilterCategory.Wind:
                curBtn = m_WindFilterBtn;
                break;
            case eFilterCategory.Electric:
                curBtn = m_ElectricFilterBtn;
                break;
            case eFilterCategory.Light:
                curBtn = m_LightFilterBtn;
                break;
            case eFilterCategory.Darkness:
                curBtn = m_DarknessFilterBtn;
                break;
        }

        return curBtn;
    }

    // 속성 필터 버튼 체크
    public void CheckFilterBtn(eFilterCategory category)
    {
        GetFilterBtn(category).isChecked = true;
    }

    // 속성 필터 버튼 가능 여부 설정
    public void SetEnableFilterBtn(bool bEnable, params eFilterCategory[] categories)
    {
        var categoryArray = Enum.GetValues(typeof(eFilterCategory));
        foreach (eFilterCategory item in categoryArray)
        {
            // Listed categories get bEnable and every other button gets the opposite. For example,
            // SetEnableFilterBtn(false, Fire) disables Fire and enables All and the other four.
            bool isEnable = !bEnable;
            foreach (var excludedCategory in categories)
            {
                if (item == excludedCategory)
                {
                    isEnable = bEnable;
                    break;
                }
            }

            GetFilterBtn(item).GetComponent<UIButton>().isEnabled = isEnable;
        }
    }
    // 모든 속성 필터 버튼 가능 여부 설정
    public void SetAllEnableFilterBtn(bool bEnable)
    {
        // With no categories passed, every button gets !(!bEnable), which is bEnable.
        SetEnableFilterBtn(!bEnable);
    }

    // 캐시된 카드 목록에 대한 장착 수트 체크
    public void CheckEquipSuit()
    {
        //카드리스트의 카드에 대해 acc suit 장착 여부 체크
        m_CachedCardList.ForEach(c =>
        {
            // A SuitID of 0 counts as no suit. IsUsed is overwritten, not combined with earlier
            // checks.
            c.CardListRenderData.IsUsed = (c.SuitID != 0);
        });
    }
    //캐시된 카드 목록에 대해, 배치, 관심 여부 체크, bRefresh는 이전 체크 항목 갱신 여부
    public void CheckUsingAtFormationAndFavorite(bool bRefresh = false, Func<InvenCard, bool> secondFunc = null, bool bSortListAfterRefresh = true)
    {
        // IsImmediatelyApply is cleared only around the batch that is followed by SortList, and is
        // set back once sorting is done.
        if (bSortListAfterRefresh == true)
            CardListUIContentData.IsImmediatelyApply = false;

        m_CachedCardList.ForEach(c =>
        {
            var isDeploy = Singleton<TeamFormationManager>.Instance.HasCardAtAnyFormation(c) ||
                          Singleton<ManagementManager>.Instance.IsCardUsing(c);

            // IsDeployed is always overwritten. IsUsed only goes from false to true unless
            // bRefresh is set, so flags from earlier checks survive.
            c.CardListRenderData.IsDeployed = isDeploy;

            // 관심, 배치 카드
            if (c.CardListRenderData.IsUsed == false || bRefresh == true)
                c.CardListRenderData.IsUsed = c.Favorite != 0 || isDeploy;

            // 2순위
            if (c.CardListRenderData.IsUsed == false && secondFunc != null)
                c.CardListRenderData.IsUsed = secondFunc(c);
        });

        if (bSortListAfterRefresh == true)
        {
            // Deployed state feeds every comparer, so the list is re-sorted and returned to page
            // 1. Passing false leaves PrintCategory untouched and does not call OnSortFunc.
            SortList(false, true);
            CardListUIContentData.IsImmediatelyApply = true; 
        }
    }
    // 캐시된 카드 목록에 대해, 선택, 관심 여부 체크
    public void CheckSelectedAndFavorite(Func<InvenCard, bool> secondFunc = null)
    {
        // This reads the stored IsDeployed and does not query formations. Run a deployment check
        // first. Nothing is re-sorted here.
        m_CachedCardList.ForEach(c =>
        {
            // 배치, 선택, 관심 카드
            c.CardListRenderData.IsUsed = c.CardListRenderData.IsDeployed ||
                                          c.Favorite == 1 ||
                                          c.CardListRenderData.SelectNum != 0;

            // 2순위
            if (c.CardListRenderData.IsUsed == false && secondFunc != null)
                c.CardListRenderData.IsUsed = secondFunc(c);
        });
    }
    // 캐시된 카드 목록에 대해, 배치 여부 체크, bLock는 배치 안됨으로 변경 여부(강화 시), bRefresh는 이전 체크 항목 갱신 여부
    public void CheckUsingAtFormation(bool bLock, bool bRefresh = false, int? teamIdx = null)
    {
        CardListUIContentData.IsImmediatelyApply = false;

        m_CachedCardList.ForEach(c =>
        {
            // With a teamIdx, only that one formation counts, and management usage is ignored.
            var isDeploy = teamIdx == null ? 
                           Singleton<TeamFormationManager>.Instance.HasCardAtAnyFormation(c) ||
                           Singleton<ManagementManager>.Instance.IsCardUsing(c) :
                           Singleton<TeamFormationManager>.Instance.GetFormation(teamIdx.Value).HasCard(c);

            // 배치 카드
            c.CardListRenderData.IsDeployed = isDeploy;

            // 배치 > 비교가능(Lock)
            if (isDeploy == true)
            {
                // A deployed card becomes used only when bLock is set. An undeployed card becomes
                // unused only on bRefresh; otherwise its IsUsed is left as it was.
                if(bLock == true)
                    c.CardListRenderData.IsUsed = true;
            }
            // 새로고침, 배치 -> 미배치
            else if(bRefresh == true)
            {
                c.CardListRenderData.IsUsed = false;
            }
        });

        // 2차 정렬
        SortList(false, true);
        CardListUIContentData.IsImmediatelyApply = true;
    }
    // 현재 배치 Cost로 리스트 모두 갱신
    public void CheckCost(int remainCost)
    {
        m_CachedCardList.ForEach(c => 
        {
            // RemainCost is cleared to null by UncheckAll, so null means no cost check is applied.
            c.CardListRenderData.RemainCost = remainCost;
        });
    }

    // 캐시된 카드 목록에 대해, 강화 가능 여부 체크
    public void CheckEnchantable(bool bRefresh = false)
    {
        m_CachedCardList.ForEach(c =>
        {
            // Cards that cannot be enchanted are marked used. As in the checks below, this adds to
            // earlier flags unless bRefresh is set.
            if (c.CardListRenderData.IsUsed == false || bRefresh == true)
                c.CardListRenderData.IsUsed = !c.CharInfo.IsEnchantable;
        });
    }
    // 캐시된 카드 목록에 대해, 레벨업 가능 여부 체크
    public void CheckUpgradable(bool bRefresh = false)
    {
        m_CachedCardList.ForEach(c =>
        {
            if (c.CardListRenderData.IsUsed == false || bRefresh == true)
                c.CardListRenderData.IsUsed = !c.IsUpgradable;
        });
    }
    // 캐시된 카드 목록에 대해, 진화 가능 여부 체크
    public void CheckEvolutionable(bool bRefresh = false)
    {
        m_CachedCardList.ForEach(c =>
        {
            if (c.CardListRenderData.IsUsed == false || bRefresh == true)
                c.CardListRenderData.IsUsed = !c.CharInfo.IsEvolutionable;
        });
    }

    // 필터링된 카드 목록에 대해, 감독|코치, 트레이너| 장착 여부 체크
    public InvenCard CheckManager(eChPosition pos, eManagerType type)
    {
        // 불필요한 정렬 방지
        CardListUIContentData.IsImmediatelyApply = false;

        // Stays null when neither slot of this type holds a filtered card.
        InvenCard curSelCard = null;

        // 필터링된 카드리스트에 대해
        m_FilteredCardList.ForEach(c =>
        {
            // 관리소속 || ! 관리 포지션
            if (c.CharInfo.Ch_Position != pos)
            {
                // Cards at any other position are greyed out as used but not deployed, so they
                // sort below the position's slotted cards.
                c.CardListRenderData.IsUsed = true;
                c.CardListRenderData.IsDeployed = false;
            }
            // 관리 포지션
            else
            {
                // 현재 Type과 일치
                var slotInfo = Singleton<ManagementManager>.Instance.GetSlot(pos, type);

                // 다른 Type
                var otherTypeSlotInfo = Singleton<ManagementManager>.Instance.GetSlot(pos, type.Reverse());

                // 현재 Type 슬롯에 캐시 카드와 일치
                if (slotInfo != null && ReferenceEquals(slotInfo.SlotCard, c))
                {
                    // Matching is by reference, so the slot must hold the same InvenCard instance
                    // as the cached list, which takes its references from Inventory.Cards.
                    c.CardListRenderData.IsUsed = true;
                    c.CardListRenderData.IsDeployed = true;
                    curSelCard = c;
                }
                // 다른 Type 슬롯에 캐시 카드와 일치
                else if (otherTypeSlotInfo != null && ReferenceEquals(otherTypeSlotInfo.SlotCard, c))
                {
                    c.CardListRenderData.IsUsed = true;
                    c.CardListRenderData.IsDeployed = true;
                }
                // 아무 슬롯에 캐시 카드와 불일치
                else
                {
                    c.CardListRenderData.IsUsed = false;
                    c.CardListRenderData.IsDeployed = false;
                }
            }
        });

        // 체크 순서대로 정렬을하기 위해
        SortList(false, true);
        CardListUIContentData.IsImmediatelyApply = true;

        return curSelCard;
    }

    // 캐싱된 카드 목록에 대해 모든 체크 초기화
    public void UncheckAll()
    {
        m_CachedCardList.ForEach(c =>
        {
            // Only the flags are reset; nothing is re-sorted or re-rendered here.
            c.CardListRenderData.SelectNum = 0;
            c.CardListRenderData.IsUsed = false;
            c.CardListRenderData.IsDeployed = false;
            c.CardListRenderData.RemainCost = null;
        });
    }
    
	public void RefreshAllCharImgs()
	{
		// Only the visible slots are refreshed, not every cached card.
		foreach(CardListUIContent content in m_CardContentList)
		{
			content.RefreshCharImg();
		}
	}

    // 캐시된 카드 전체에 대해 doFunc 진행
    public void ForEach(Action<CardListUIContentData> doFunc)
    {
        m_CachedCardList.ForEach(c =>
        {
            // This covers the whole cache, including cards hidden by the current filter.
            doFunc(c.CardListRenderData);
        });
    }
}

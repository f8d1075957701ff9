/// <summary>
/// Each physics tick, finds the first active, unused card in the card-manage grid and moves the
/// tutorial highlight and arrow onto it. Awake caches the card list and its grid by scene path, and
/// FixedUpdate hides the step once the card-manage subscene is gone. The target position is the sum
/// of the card list, grid and chosen item local positions.
/// </summary>
public class STEP_ENCHANT10 : TutorialState
{
    UnityEngine.Transform m_ParentCardList;
    UnityEngine.Transform m_ParentScrollGrid;
    /// <summary>
    /// Recomputed every tick from the list, grid and chosen item offsets, then passed to
    /// SetPossibleBG and used for the arrow.
    /// </summary>
    UnityEngine.Vector3 m_ValidPos;

    void Awake()
    {
        UnityEngine.Transform ParentCanvasUI = SingletonBehaviour<TutorialManager>.Instance.transform.parent;
        // Awake expects the card-manage subscene and its panel to be present already; FixedUpdate
        // later rechecks only the subscene.
        UnityEngine.Transform ParentSubScene = ParentCanvasUI.Find("SubScene_CardManage").Find("CardManagePanel");
        m_ParentCardList = ParentSubScene.GetComponent<CardManageMain>().m_CardListUI.transform;
        m_ParentScrollGrid = m_ParentCardList.Find("ScrollPanel").Find("Grid");
    }

    void FixedUpdate()
    {
        UnityEngine.Transform ParentCanvasUI = SingletonBehaviour<TutorialManager>.Instance.transform.parent;
        UnityEngine.Transform ParentSubScene = ParentCanvasUI.Find("SubScene_CardManage");

        // 카드 가방 화면이 아닐 때 종료
        if (null == ParentSubScene)
        {
            ShowState(false);
            return;
        }

        m_ValidPos = m_ParentCardList.localPosition + m_ParentScrollGrid.localPosition;

       

        // Stays zero if no card qualifies, so the highlight falls on the grid origin; e.g. list at
        // (0,100), grid at (-200,0) and no match gives (-200,100).
        UnityEngine.Vector3 vc3 = UnityEngine.Vector3.zero;

        // 인챈트 가능 포스를 찾을 때까지 검색
        foreach (UnityEngine.Transform tr in m_ParentScrollGrid)
        {
            CardListUIContent content = tr.GetComponent<CardListUIContent>();

            // Entries with no card data and inactive entries are skipped; the first remaining
            // entry that is not in use is chosen.
            if (null == content.CardInfo)
            {
                continue;
            }
            else
            {
                if (false == content.gameObject.activeSelf)
                {
                    continue;
                }

                if (false == content.IsUsed)
                {
                    vc3 = content.transform.localPosition;
                    break;
                }
            }
        }

        m_ValidPos += vc3;

        SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(m_ValidPos);

        UnityEngine.GameObject objArrow = SingletonBehaviour<TutorialManager>.Instance.GetObject("TT_Arrow");

        if (null != objArrow)
        {
            // The arrow sits 50 units further along negative z than the highlighted spot.
            objArrow.transform.localPosition = m_ValidPos + UnityEngine.Vector3.back * 50.0f;
        }
    }
}

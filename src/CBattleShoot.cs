/*
 * Plays a three-stage shoot animation for a card: bottom to centre, then the character move, then
 * centre to top. Each stage's onFinished handler disables that tween and enables the next one. The
 * last stage calls the callback given to SetShootInfo. SetShootInfo also shows only the element
 * object that matches the card's element. CardMoveTotalTime adds up the delays and durations of
 * all three tweens once, in Awake, so later timing changes are not reflected in it.
 */
using UnityEngine;

public class CBattleShoot : MonoBehaviour
{
    Transform m_transform;

    public TweenPosition TwPosDownToCenter;
    public TweenPosition TwPosCenterToTop;
    public TweenPosition TwPosCharacterMove;

    public float CardMoveTotalTime;

    void Awake()
    {
        m_transform = transform;

        CardMoveTotalTime = TwPosDownToCenter.delay + TwPosDownToCenter.duration + TwPosCenterToTop.delay + TwPosCenterToTop.duration + TwPosCharacterMove.delay + TwPosCharacterMove.duration;
    }

    System.Action m_EndBattleShoot;
    public void SetShootInfo(Card CardInfo, System.Action EndShoot)
    {
        UITexture TextureCard = m_transform.Find("PanelTexture").Find("Texture").GetComponent<UITexture>();

        // Children Element0 to Element4 are looked up by name, and element value 1 maps to
        // Element0. A card with element 3 shows only Element2, and values outside 1 to 5 hide all
        // five.
        for (int nI = 0; nI < 5; ++nI)
        {
            GameObject objElement = m_transform.Find(string.Format("Element{0}", nI)).gameObject;

            int nElementIdx = (int)CardInfo.data.CharInfo.Ch_Element - 1;
            if(nElementIdx == nI)
            {
                objElement.SetActive(true);
            }
            else
            {
                objElement.SetActive(false);
            }
        }

        m_EndBattleShoot = EndShoot;

        PlayBattleShoot();
    }

    public void PlayBattleShoot()
    {
        // All three tweens are rewound before the chain starts, so a replay begins from their
        // start positions.
        InitTweenPosition();

        SetCardMove();
    }

    void InitTweenPosition()
    {
        TwPosDownToCenter.Reset();
        TwPosCenterToTop.Reset();
        TwPosCharacterMove.Reset();
    }

    void SetCardMove()
    {
        TwPosDownToCenter.enabled = true;
        TwPosDownToCenter.onFinished = EndDownToCenter;
    }

    void EndDownToCenter(UITweener Tween)
    {
        Tween.enabled = false;

        // The character move runs second, before centre-to-top, even though the fields are
        // declared in a different order.
        TwPosCharacterMove.enabled = true;
        TwPosCharacterMove.onFinished = EndCharacterMove;
    }

    void EndCharacterMove(UITweener Tween)
    {
        Tween.enabled = false;

        TwPosCenterToTop.enabled = true;
        TwPosCenterToTop.onFinished = EndCenterToTop;
    }

    void EndCenterToTop(UITweener Tween)
    {
        Tween.enabled = false;

        if (m_EndBattleShoot != null)
            m_EndBattleShoot();
    }
}

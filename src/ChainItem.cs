/*
 * One slot in a character's chain list. SetData looks up the chain mission for a 1-based position
 * and hides the slot when there is no usable mission. Otherwise it shows the first required
 * partner's thumbnail, the effect icon and how many partners the mission names. Clicking an owned
 * slot opens the shared chain popup for this item.
 */
using UnityEngine;

public class ChainItem : MonoBehaviour
{
    public CharChainPopupBehaviour m_CharChainPopup;

    public UISprite m_CharImg;
    public UISprite m_EffectIcon;
    public GameObject m_NumObj;
    public UILabel m_NumLabel;

    public Character CharInfo { get; private set; }
    public CnMissionInfo EffectInfo { get; private set; }
    public byte Position { get; private set; }
    public bool IsCompleted { get; private set; }
    public bool IsOwned { get; private set; }

    public void SetData(Character charInfo, byte position, bool bCompleted, bool isOwned)
    {
        CharInfo = charInfo;
        Position = position;
        IsCompleted = bCompleted;
        IsOwned = isOwned;

        var chainInfo = SingletonBehaviour<DBManager>.Instance.GetCharacterCh(charInfo.Ch_Chain_Id);
        if (chainInfo == null)
        {
            gameObject.SetActive(false);
            return;
        }
        // Position is 1-based, so position 1 reads mission index 0.
        EffectInfo = chainInfo.GetMissionInfo(position - 1);
        if (EffectInfo == null ||  EffectInfo.Effect == 0 || EffectInfo.Characters[0] == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharImg, SingletonBehaviour<DBManager>.Instance.GetCharacter(EffectInfo.Characters[0]), 0);
        // A mission that is not completed shows its partner dimmed to 40% opacity.
        m_CharImg.alpha = bCompleted ? 1f : 0.4f;
        m_EffectIcon.spriteName = Singleton<ResourceManager>.Instance.GetChainEffIconSprName(EffectInfo.Effect, bCompleted);

        // Counts the leading non-zero IDs and stops at the first 0, so {12, 34, 0, 56} gives 2.
        // The number badge appears only when the count is above one.
        int cnt = 0;
        for (int i = 0; i < EffectInfo.Characters.Length; ++i)
        {
            if (EffectInfo.Characters[i] != 0)
            {
                ++cnt;
            }
            else
            {
                break;
            }
        }
        m_NumObj.SetActive(cnt > 1);
        m_NumLabel.text = cnt.ToString();
    }

    void OnClickItem()
    {
        if (IsOwned == true)
        {
            m_CharChainPopup.Open(this);

            // When the tutorial is waiting on this popup, opening it moves the tutorial to its
            // next step.
            if(SingletonBehaviour<TutorialManager>.Instance.IsTriggerState(TutorialTriggerState.ChainPopup) == true)
            {
                SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
            }
        }
    }
}

/*
 * Shows the enemy goalkeeper's element icon, HP rounded up and HP bar, sliding the panel in.
 * CloseGKInfo slides the panel out and deactivates the object once the tween ends.
 */
using UnityEngine;

public class CBattleGKInfo : MonoBehaviour
{
    public UISprite SprGKIcon;
    public UILabel LabelHP;
    public UISlider ProgressHP;
    public UISprite SprGKCard;

    public TweenPosition TwPosGKInfo;

    public void SetGKInfo(Card EnemyGKInfo)
    {
        SprGKIcon.spriteName = Singleton<ResourceManager>.Instance.GetGKElementIconName(EnemyGKInfo.data.CharInfo.Ch_Element);
        // Ceil rounds up, so a keeper with 0.2 HP still reads 1.
        LabelHP.text = ((int)Mathf.Ceil(EnemyGKInfo.HP)).ToString();
        ProgressHP.sliderValue = EnemyGKInfo.HPRate;

        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprGKCard, EnemyGKInfo.data, true);

        TwPosGKInfo.Play(true);
        TwPosGKInfo.Reset();
        // onFinished is cleared so that a close started earlier cannot deactivate the panel after
        // it reopens.
        TwPosGKInfo.onFinished = null;
    }


    public void CloseGKInfo()
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }

        TwPosGKInfo.Play(false);
        TwPosGKInfo.Reset();
        TwPosGKInfo.onFinished = EndMoveGKInfo;
    }

    void EndMoveGKInfo(UITweener tween)
    {
        tween.gameObject.SetActive(false);
    }
}

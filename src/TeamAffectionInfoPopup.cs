/*
 * Shows how much team affection a card's character has: a skill description filled with the love
 * value, plus three heart sprites of ten points each. The popup registers with the back-button
 * manager while enabled, and a back press hides it, which removes it again.
 */
using UnityEngine;

public class TeamAffectionInfoPopup : MonoBehaviour
{
    public Transform ParentHeart;
    public UILabel LabelEffect;

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void AppBackButtonClick()
    {
        this.CancelBtnClick();
    }

    public void Open(InvenCard InvenCardInfo)
    {
        BasicTeamAffection teamCheck = SingletonBehaviour<PlayerAssetManager>.Instance.GetBasicTeamAffection(InvenCardInfo.CharInfo.Ch_Number);

        if (teamCheck != null)
        {
            Skill EffectData = SingletonBehaviour<DBManager>.Instance.GetSkill(961);
            int totalLove = teamCheck.love;
            this.LabelEffect.text = EffectData.GetDescStr(1, totalLove);

            // Each heart covers ten points. For love 23, hearts 0, 1 and 2 get 2.3, 1.3 and 0.3. A
            // heart whose value is zero or less, such as heart 2 at love 20, is hidden.
            float TeamLoveFillValueLeft = (float)totalLove;
            for (int i = 0; i < 0x3; i += 1)
            {
                UISprite HeartFill = ParentHeart.Find((string.Format("Enable{0}", i))).GetComponent<UISprite>();
                float FillValue = TeamLoveFillValueLeft - (i * 10);
                if (FillValue > 0)
                {
                    HeartFill.gameObject.SetActive(true);
                    float FillAmount = FillValue * 0.1f;
                    HeartFill.fillAmount = FillAmount;
                }
                else
                {
                    HeartFill.gameObject.SetActive(false);
                }

            }
        }
        else
        {
            // With no affection record, the description shows zero and all three hearts are
            // hidden.
            Skill Effect = SingletonBehaviour<DBManager>.Instance.GetSkill(961);
            this.LabelEffect.text = Effect.GetDescStr(1, 0);

            for (int i = 0; i < 0x3; i += 1)
            {
                UISprite HeartFill = ParentHeart.Find((string.Format("Enable{0}", i))).GetComponent<UISprite>();
                HeartFill.gameObject.SetActive(false);
            }

        }
    }

    private void CancelBtnClick()
    {
        base.gameObject.SetActive(false);
    }
}

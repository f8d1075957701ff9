/*
 * Fills one guide entry: the localized grade label, the main character's thumbnail on the top and
 * bottom sprites, and the sub character's thumbnail on every middle sprite, all drawn at half
 * alpha.
 */
using UnityEngine;

public class UpgradeGuideItem : MonoBehaviour
{
    public UISprite SprThumbTop;
    public UISprite[] arSprThumbMiddle;
    public UISprite SprThumbBottom;
    public UILabel LabelGrade;

    public void SetItem(int nGrade, int MainThumbId, int SubThumbId)
    {
        // The localized text is used as a format string with the grade as {0}.
        LabelGrade.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_guide_special_training_advice_grade"), nGrade);

        Character MainThumb = SingletonBehaviour<DBManager>.Instance.GetCharacter(MainThumbId);
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprThumbTop, MainThumb);
        SprThumbTop.alpha = 0.5f;
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprThumbBottom, MainThumb);
        SprThumbBottom.alpha = 0.5f;

        Character SubThumb = SingletonBehaviour<DBManager>.Instance.GetCharacter(SubThumbId);
        foreach (UISprite elem in arSprThumbMiddle)
        {
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(elem, SubThumb);
            elem.alpha = 0.5f;
        }
    }
}

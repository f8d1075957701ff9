/*
 * Fills the profile's chain panel from the character chain manager. With a current chain mission
 * it shows the effect icon and the chain character's thumbnail; otherwise it shows the placeholder
 * and dims the button label.
 */
using UnityEngine;

public class ProfileChainInfo : MonoBehaviour
{
    public UILabel Label;
    public UISprite EffectIcon;
    public UISprite SprTex;
    public UILabel LabelBtn;
    public GameObject ParentNothing;

    // Methods
    public void SetChainInfo()
    {
        if (Singleton<CharChainManager>.Instance.CurChainMissionInfo != null)
        {
            this.Label.gameObject.SetActive(true);
            this.EffectIcon.gameObject.SetActive(true);
            this.SprTex.gameObject.SetActive(true);
            this.ParentNothing.SetActive(false);
            // The button label is drawn at full opacity only when a chain mission exists; without
            // one it drops to half.
            this.LabelBtn.alpha = 1f;
            this.EffectIcon.spriteName = Singleton<ResourceManager>.Instance.GetChainEffIconSprName(Singleton<CharChainManager>.Instance.CurChainMissionInfo.Effect, true, false);
            // The thumbnail comes from the character row looked up by the chain's base ID.
            Character dBCharacter = SingletonBehaviour<DBManager>.Instance.GetCharacter(Singleton<CharChainManager>.Instance.CurChainCharBaseID);
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(this.SprTex, dBCharacter, 0, false, null, 0, 0);
        }
        else
        {
            this.EffectIcon.gameObject.SetActive(false);
            this.SprTex.gameObject.SetActive(false);
            this.Label.gameObject.SetActive(false);
            this.ParentNothing.SetActive(true);
            this.LabelBtn.alpha = 0.5f;
        }
    }
}

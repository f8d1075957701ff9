/*
 * Shows a skin reward as the owning character's thumbnail, drawn with that skin's index. An
 * unknown skin ID leaves the image unchanged.
 */
using UnityEngine;

public class SkinRewardBehaviour : BaseRewardBehaviour
{
    public UISprite m_CharImg;

    public override void SetData(int nValue)
    {
        CharacterSkin chSkin = SingletonBehaviour<DBManager>.Instance.GetCharacterSkin(nValue);

        if (chSkin != null)
		{
			Character chInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(chSkin.base_id);
			byte skinIndex = (byte)chInfo.GetSkinIdx(chSkin.Key);
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharImg, chInfo, 0, false, null, 0, skinIndex);
        }
    }
}

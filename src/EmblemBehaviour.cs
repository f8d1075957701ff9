/*
 * Draws a club emblem from its combined value. The flag background sprite is named after the flag
 * index, and the symbol sprite comes from ResourceManager.
 */
using UnityEngine;

public class EmblemBehaviour : MonoBehaviour
{
    public UISprite m_EmblemFlagBg;
    public UISprite m_EmblemSymbol;

    public void SetData(BasicClub club)
    {
        SetData(club.emblem);
    }

    public void SetData(int em)
    {
        // Zero is replaced by 5003 before the value is split. A flag index of 3 yields
        // "Club_flag_bg_03".
        if (em == 0) em = 5003;

        int emIndex = ClubManager.GetEmblemMarkIndex(em);
        int flagIndex = ClubManager.GetEmblemFlagIndex(em);

        m_EmblemFlagBg.spriteName = string.Format("Club_flag_bg_{0:d2}", flagIndex);
        m_EmblemSymbol.spriteName = Singleton<ResourceManager>.Instance.GetClubFlagEmblemSprName(emIndex);
    }
}

/*
 * Points its sprite at the guide atlas held by ThumbnailAtlasManager and sets the configured
 * sprite name, doing nothing while that atlas is still null.
 */
using UnityEngine;

public class LoadingTipImg : MonoBehaviour
{
    public UISprite m_Img;

    public int      m_AtlasNum;
    public string   m_SprName;
    public bool     m_bLoc;

    public void Load()
    {
        UIAtlas atlas = SingletonBehaviour<ThumbnailAtlasManager>.Instance.GetLoadingGuideAtlas();
        if (atlas != null)
        {
            m_Img.atlas = atlas;
            m_Img.spriteName = m_SprName;
        }
    }
}

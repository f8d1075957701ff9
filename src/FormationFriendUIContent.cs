/*
 * A card list entry whose frame sprite marks it as a hero or a friend. Setting CardInfo runs Start
 * first if Unity has not yet done so, so PrintText(string.Empty) runs once before the base setter.
 */
using UnityEngine;

public class FormationFriendUIContent : CardListUIContent
{
    public UISprite m_Frame;

    private bool m_IsStarted = false;

    public override InvenCard CardInfo
    {
        set
        {
            if (m_IsStarted == false)
            {
                Start();
            }
            base.CardInfo = value;
        }
    }

    public bool IsHero
    {
        get { return m_Frame.spriteName == "thumbFrame_hero"; }
        set { m_Frame.spriteName = value ? "thumbFrame_hero" : "thumbFrame_friend"; }
    }

    private void Start()
    {
        if (m_IsStarted == false)
        {
            m_IsStarted = true;
            PrintText(string.Empty);
        }
    }
}

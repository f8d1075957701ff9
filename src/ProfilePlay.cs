/*
 * Distributes play statistics to the group panels. The position of each value in the array is read
 * as its ePROFILE. Every panel in arProfilePlay is offered each value and stores it only if
 * IsThisGroup claims that entry. After all values are handed out, SetPlayEnd runs on every panel,
 * which ProfilePlayCard uses to add the collection rate.
 */
using UnityEngine;

public class ProfilePlay : MonoBehaviour 
{
    private Transform m_transform;            

    public UILabel LabelTitle;
    
    public ProfilePlayBase[] arProfilePlay = new ProfilePlayBase[6];

    ulong[] m_arPlayValue;

    int m_CollectionCount;

    void Start()
    {
        LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_play_main_title");
    }

    public void SetPlayInfo(ulong[] ProfilePlayValue, int CollectionCount)
    {
        m_arPlayValue = ProfilePlayValue;
        m_CollectionCount = CollectionCount;

        for(ulong i = 0; i < (ulong)m_arPlayValue.Length; ++i)
        {
            for(int j = 0; j < arProfilePlay.Length; ++j)
            {
                ProfilePlayBase PlayCtrl = arProfilePlay[j];
                ePROFILE prof = (ePROFILE)i;

                // Every panel gets the collection count on each pass. If the value array is empty,
                // this loop never runs and the panels keep their earlier count.
                PlayCtrl.m_CollectionCount = m_CollectionCount;
                
                if(PlayCtrl.IsThisGroup(prof))
                {
                    PlayCtrl.SetPlayItem(prof, (ulong)m_arPlayValue.GetValue((int)i));
                }
            }
        }

        // Runs only after all values are placed, so a panel can derive extra rows from the
        // complete data.
        for(int i = 0; i < arProfilePlay.Length; ++i)
        {
            ProfilePlayBase PlayCtrl = arProfilePlay[i];
            PlayCtrl.SetPlayEnd();
        }
    }
}

/// <summary>
/// Holds the player's club record and their own membership info; assigning ClubMyInfo also sets
/// ClubManager's check-in time to now plus that info's checkin_cooltime seconds.
/// </summary>
public class ClubInfo {
    private BasicClub m_Club;

    private BasicClubMyInfo m_ClubMyInfo;

    public ClubInfo(){
    }

    public BasicClub Club {
        get {
            return m_Club;
        }
        set {
            m_Club = value;
        }
    }

    public BasicClubMyInfo ClubMyInfo {
        get {
            return m_ClubMyInfo;
        }
        set {
            m_ClubMyInfo = value;
            Singleton<ClubManager>.Instance.CheckInPossibleTime = System.DateTime.Now.AddSeconds(m_ClubMyInfo.checkin_cooltime);
        }
    }
}

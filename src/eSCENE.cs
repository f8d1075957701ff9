/// <summary>
/// The five scenes are numbered zero to four, with LOGIN first and BATTLE last.
/// </summary>
public enum eSCENE
{
    LOGIN,
    MAIN,
    MAIN_CARDMANAGE,
    MAIN_GACHA,
    BATTLE
}

/// <summary>
/// TT step kinds numbered from 0 in declaration order; the blank lines do not restart the count, so
/// the command group runs 16 to 20 and TT_MAX is 26.
/// </summary>
public enum eTT_Type
{
    TT_AllDestroy = 0,
    TT_Arrow,
    TT_BackGray,
    TT_Save,
    TT_Possible,
    TT_DescLeft,
    TT_DescRight,
    TT_DescImg,
    TT_Destroy,
    TT_ImgInfo,
    TT_ImgLeft,
    TT_ImgLeftGray,
    TT_ImgMoveDestroy,
    TT_ImgRight,
    TT_ImgRightGray,
    TT_TouchScreen,

    TT_Command_Atk,
    TT_Command_Def,
    TT_Command_Shoot,
    TT_Command_Pass,
    TT_Command_Skill,

    TT_CameraShake,
    TT_KickOffWin,
    TT_Spirits,
    TT_SkipStepStart,
    TT_SkipStepEnd,
    TT_MAX,
}

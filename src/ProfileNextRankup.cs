/*
 * Shows the rank label, the experience bar and the experience left until the next rank. Every
 * value shown is read from PlayerAssetManager's local player data.
 */
using UnityEngine;

public class ProfileNextRankup : MonoBehaviour
{
    public UILabel LabelNameRank;
    public UILabel LabelNextRankup;
    public UISlider SliderExp;

    public void SetAccountInfo(BasicProfileAccount accountinfo)
    {
        LabelNameRank.text = "[" + string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_rank"), SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv) + "] " + SingletonBehaviour<PlayerAssetManager>.Instance.NickName;
        
        // GetTotalReqExp gives cumulative thresholds. With thresholds 1000 and 1500 and HomeExp
        // 1200, the bar is (1200 - 1000) / 500 = 0.4 and the label shows 300 remaining. Clamping
        // keeps the bar within 0 to 1.
        int CurrLevel = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv);
        int NextLevel = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv + 1);

        int LevelRange = NextLevel - CurrLevel;
        float Exp = ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurrLevel);

        SliderExp.sliderValue = Mathf.Clamp(Exp / (float)LevelRange , 0.0f, 1.0f);

        int nextRankExp = NextLevel - (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;

        LabelNextRankup.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_next_rank"), UIUtil.ConvertToNumStrWithComma(nextRankExp));

        Rank mr = SingletonBehaviour<DBManager>.Instance.GetMaxRank();
        // At the maximum rank, the bar is forced full and the remaining-exp text is replaced by
        // the end-rank text.
        if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv == mr.Key)
        {
            SliderExp.sliderValue = 1.0f;
            LabelNextRankup.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_end_rank");            
        }
    }
}

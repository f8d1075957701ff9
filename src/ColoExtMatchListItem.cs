/*
 * Fills one colosseum match row from a C2Match record and starts that match when clicked. SetData
 * computes team capacity from the opponent lineup, writes it onto the record, picks flag and label
 * colours by the rank for that capacity, and shows the first condition's text and the BP cost,
 * adding a reduced-cost label when consumed BP differs. The click handler re-reads the match by
 * stored ID, shows a notice with a BP shop callback when Spirit is below the consumed BP, and
 * otherwise sets the manager's match and hands off to the stored GameListCOLOSSEUM.
 */
using UnityEngine;

public class ColoExtMatchListItem : MonoBehaviour
{

    public UILabel      m_MatchName;
    public UISprite     m_MatchAce;
    public UISprite     m_Rank;
    public UISprite     m_Flag;
    public UISprite     m_FlagLabel;

    public GameObject   m_Complete;
    public UILabel      m_MatchCondition;
    public Transform    m_ParentBPNormal;
    public Transform    m_ParentBPDec;
    public UILabel      LabelBPNormal;
    public UILabel      LabelBPDec;
    public UILabel      LabelBPLine;

    /// <summary>
    /// Stored by SetData and used by the click handler, so SetData must run before a click.
    /// </summary>
    private int m_MatchId;
    private GameListCOLOSSEUM m_StartTarget;


  private  Color c_NormalEffect = new Color(0.22352941f,0.20784314f,0.1882353f);
  private  Color c_High = new Color(0.99607843f,0.9372549f,0.49411765f);
  private  Color c_HighEffect = new Color(0.3647059f,0,0);
  private  Color c_VHighEffect = new Color(0.20784314f,0, 0.54509807f);

    public void SetData(C2Match info, GameListCOLOSSEUM target)
    {
        m_MatchId = info.match_id;

        m_MatchName.text = DBManager.Instance.GetText(info.match_na_id);

        // The ace thumbnail comes from a temporary InvenCard built around match_player_ace.
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_MatchAce, new InvenCard(0,info.match_player_ace,1,0,0,0,0,0,0,0,null,null,0,0,0,0,0,false), true);

        int TeamCapacity = GetCMatchTeamCapacity(info, 0);
        // Written back onto the record, so later readers of info.TeamCapacity get the value
        // computed here.
        info.TeamCapacity = TeamCapacity;

        m_Complete.SetActive(info.IsComplete);

        // Every direct child moves to y -25 for completed matches and to y -5 otherwise.
        for (int i = 0; i < transform.childCount;i++ )
        {
            Transform child = transform.GetChild(i);

            if (info.IsComplete)
            {
                child.localPosition = new Vector3(0, -25, 0);
            }
            else
            {
                child.localPosition = new Vector3(0, -5, 0);
            }
        }

        Singleton<ResourceManager>.Instance.SetSprTeamCapacity(m_Rank, TeamCapacity);
        // D through AAA use the brown flag, S and SS red, SSS violet; ranks outside these fall
        // back to brown.
        switch (Singleton<ResourceManager>.Instance.GetTeamRank(TeamCapacity))
        {
            case eTEAMRANK.D:
            case eTEAMRANK.C:
            case eTEAMRANK.B:
            case eTEAMRANK.A:
            case eTEAMRANK.AA:
            case eTEAMRANK.AAA:
                m_MatchCondition.color = Color.white;
                m_MatchCondition.effectColor = c_NormalEffect;
                m_Flag.spriteName = "colosseumFlag_brown";
                m_FlagLabel.spriteName = "shop_label_brown";
                break;
            case eTEAMRANK.S:
            case eTEAMRANK.SS:
                m_MatchCondition.color = Color.white;
                m_MatchCondition.effectColor = c_HighEffect;
                m_Flag.spriteName = "colosseumFlag_red";
                m_FlagLabel.spriteName = "shop_label";
                break;
            case eTEAMRANK.SSS:
                m_MatchCondition.color = Color.white;
                m_MatchCondition.effectColor = c_VHighEffect;
                m_Flag.spriteName = "colosseumFlag_violet";
                m_FlagLabel.spriteName = "shop_label_violet";
                break;
            default:
                m_MatchCondition.color = Color.white;
                m_MatchCondition.effectColor = c_NormalEffect;
                m_Flag.spriteName = "colosseumFlag_brown";
                m_FlagLabel.spriteName = "shop_label_brown";
                break;
        }

        var condition_1 = Singleton<ColosseumExtManager>.Instance.GetConditionText((eC2MATCHTYPE)info.match_condition1,
                                                                                    info.match_condition1_value1, 
                                                                                    info.match_condition1_value2);

        m_MatchCondition.text = condition_1;

        // Starts with only the normal BP label visible and both tweens initialised, so a row set
        // up a second time shows no leftover discount state.
        LabelBPNormal.gameObject.SetActive(true);
        LabelBPDec.gameObject.SetActive(false);
        LabelBPLine.gameObject.SetActive(false);

        m_ParentBPNormal.GetComponent<UIPanel>().alpha = 1;
        m_ParentBPNormal.GetComponent<TweenAlpha>().Initialize();
        m_ParentBPDec.GetComponent<TweenAlpha>().Initialize();

        LabelBPNormal.text = info.match_req_bp.ToString();
        int nConsumeBP = MatchManager.Instance.GetConsumeBP(info.match_req_bp);
        // A discount shows when the consumed BP differs from match_req_bp: the reduced value
        // appears, the line label is scaled to the text length, and both tweens play.
        if (info.match_req_bp != nConsumeBP)
        {
            LabelBPDec.gameObject.SetActive(true);
            LabelBPLine.gameObject.SetActive(true);
            // Line width is the digit count times twice the label's x scale: a 3-digit cost with x
            // scale 20 gives 3 * 20 * 2 = 120.
            LabelBPLine.transform.localScale = new Vector3(LabelBPNormal.text.Length * LabelBPNormal.transform.localScale.x * 2, LabelBPLine.transform.localScale.y, 1);

            LabelBPDec.text = nConsumeBP.ToString();

            m_ParentBPNormal.GetComponent<TweenAlpha>().Play(true);
            m_ParentBPDec.GetComponent<TweenAlpha>().Play(true);
        }

        m_StartTarget = target;
    }


    /// <summary>
    /// Sums card capacity over the thirteen lineup slots, skipping zero IDs, characters with no
    /// record and extra cards per InvenCard.IsExtraCardID. Each slot's level comes from the match
    /// unless nLevel is nonzero, which forces that level on all slots; SetData passes 0.
    /// </summary>
    private int GetCMatchTeamCapacity(Match MatchData, int nLevel = 0)
    {
        // The three trailing zeros pad both arrays to sixteen entries; zero IDs are skipped in the
        // loop.
        int[] arrPlayerID =     {MatchData.match_player_f1,    MatchData.match_player_f2,    MatchData.match_player_f3,    MatchData.match_player_f4, 
                                 MatchData.match_player_m1,    MatchData.match_player_m2,    MatchData.match_player_m3,    MatchData.match_player_m4,
                                 MatchData.match_player_d1,    MatchData.match_player_d2,    MatchData.match_player_d3,    MatchData.match_player_d4, 
                                 MatchData.match_player_g,
                                 0, 0, 0};
        int[] arrPlayerLevel =  {MatchData.match_player_f1_lv, MatchData.match_player_f2_lv, MatchData.match_player_f3_lv, MatchData.match_player_f4_lv,
                                 MatchData.match_player_m1_lv, MatchData.match_player_m2_lv, MatchData.match_player_m3_lv, MatchData.match_player_m4_lv,
                                 MatchData.match_player_d1_lv, MatchData.match_player_d2_lv, MatchData.match_player_d3_lv, MatchData.match_player_d4_lv,
                                 MatchData.match_player_g_lv,
                                 0, 0, 0};
        // Skill levels default to 1,0,0,0; a positive match_skill_lv sets all four to that level.
        byte[] segs = new byte[] { 1, 0, 0, 0 };
        if(MatchData != null && MatchData.match_skill_lv > 0)
            for (int i = 0; i < segs.Length; i++)
                segs[i] = (byte)MatchData.match_skill_lv;

        InvenCard card = new InvenCard();
        int teamCapacity = 0;
        for (int i = 0; i < arrPlayerID.Length; i++)
        {
            if (arrPlayerID[i] == 0)
                continue;
            if (nLevel != 0)
                card.SetData(arrPlayerID[i], (ushort)nLevel, 0, 0, 0, 0, 0, 0, 0, segs);
            else
                card.SetData(arrPlayerID[i], (ushort)arrPlayerLevel[i], 0, 0, 0, 0, 0, 0, 0, segs);

            Character charInfo = DBManager.Instance.GetCharacter(card.CharInfo.Ch_Number);
            if (charInfo != null && InvenCard.IsExtraCardID(charInfo.Ch_ID, charInfo.Ch_Position, charInfo.Ch_Element) == false)
                teamCapacity += UIUtil.GetCardCapacity(card);
        }
        card = null;
        return teamCapacity;
    }

    private void OnClickColoMatch()
    {
        var matchData = DBManager.Instance.GetGameMatch(m_MatchId) as C2Match;

        // Compares the consumed, possibly reduced BP against the player's Spirit asset: 30 listed
        // but 25 consumed passes with 25 Spirit.
        if (MatchManager.Instance.GetConsumeBP(matchData.match_req_bp) > PlayerAssetManager.Instance.AssetInfo.Spirit)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(MsgBoxShopBP, "ui_arena_start_fail_title", "ui_arena_start_fail");
            return;
        }

        Singleton<ColosseumExtManager>.Instance.Match = m_MatchId;
        m_StartTarget.ColoExtStartBtnClick();
    }

    private void MsgBoxShopBP()
    {
        // Opens the shop dialog on the BP category; handed to the failure notice as its callback.
        MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.BP, 1);
    }

}

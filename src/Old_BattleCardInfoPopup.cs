/*
 * Fills a battle card popup: title, thumbnail, stat values, either an active-skill panel or a
 * fallback panel, and a list of current buffs. ShowBattleCardInfo first sets ValidActiveSkill from
 * whether the main skill resolves. It then runs SetCardInfo, SetCardSkill and SetBuffSkillEffect,
 * and the last two use the flag to pick the visible panel and its LabelBuff. Labels are found by
 * child name, so the prefab must keep those names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class Old_BattleCardInfoPopup : MonoBehaviour 
{
    Transform m_transform;
    public Transform m_ParentCardInfo;
    public Transform m_ParentCardActiveSkill;
    public Transform m_ParentCardNonActiveSkill;
    public Transform m_ParentGameStat;

    bool ValidActiveSkill;

    void Awake()
    {
        m_transform = transform;
    }

    public void ShowBattleCardInfo( Card CardInfo )
    {
        gameObject.SetActive( true );

        Skill _skill = DBManager.Instance.GetSkill( CardInfo.data.CharInfo.Skill_Main_ID );
        ValidActiveSkill = _skill != null ? true : false;

        SetCardInfo( CardInfo );
        SetCardSkill( CardInfo );
        SetBuffSkillEffect( CardInfo );
    }

    void SetCardInfo( Card CardInfo )
    {
        UILabel Label = m_transform.Find( "LabelTitle" ).GetComponent<UILabel>();
        Label.text = DBManager.Instance.GetText( CardInfo.data.CharInfo.Ch_Name_ID_Symbol );

        UISprite Sprite = m_ParentCardInfo.Find( "Texture" ).GetComponent<UISprite>();
        ResourceManager.Instance.SetCharThumbnailImgSpr( Sprite, CardInfo.data, true, null );

        // Each stat child is found by name, and the argument's type picks the SetGameStat
        // overload: floats print with one decimal and a % sign by default, ints print as plain
        // integers.
        SetGameStat( m_ParentGameStat.Find( "ActionSpeed" ), CardInfo.ActionSpeed );
        SetGameStat( m_ParentGameStat.Find( "Attack" ), CardInfo.ATK );
        SetGameStat( m_ParentGameStat.Find( "CounterResist" ), CardInfo.RateCounterResist * 100 );
        SetGameStat( m_ParentGameStat.Find( "Critical" ), CardInfo.CriticalChance * 100 );
        // Adds 0.5 before scaling, so a RateCriticalDamage of 0.2 shows as 70.0%.
        SetGameStat( m_ParentGameStat.Find( "CriticalDamage" ), ( 0.5f + CardInfo.RateCriticalDamage ) * 100 );
        SetGameStat( m_ParentGameStat.Find( "CriticalResist" ), CardInfo.RateCriticalResist * 100 );
        SetGameStat( m_ParentGameStat.Find( "Defence" ), CardInfo.DEF );
        SetGameStat( m_ParentGameStat.Find( "HitPoint" ), CardInfo.MaxHP );
        SetGameStat( m_ParentGameStat.Find( "Pass" ), CardInfo.PASS );
        // Formatted to two decimals and passed through the string overload, so it gets no % sign.
        SetGameStat( m_ParentGameStat.Find( "Recovery" ), string.Format( "{0:f2}", CardInfo.Mental ) );
        // Only the float overload takes a third argument, so this int prints with one decimal and
        // no %: a CounterChance of 0.0125 becomes 12 and shows as 12.0.
        SetGameStat( m_ParentGameStat.Find( "Reflexes" ),  (int)( CardInfo.CounterChance * 1000 ), false );
        SetGameStat( m_ParentGameStat.Find( "Steal" ), CardInfo.STEAL );
    }

    void SetCardSkill( Card CardInfo )
    {
        Skill _skill = DBManager.Instance.GetSkill( CardInfo.data.CharInfo.Skill_Main_ID );

        m_ParentCardActiveSkill.gameObject.SetActive( ValidActiveSkill );
        m_ParentCardNonActiveSkill.gameObject.SetActive( !ValidActiveSkill );

        UILabel LabelName = m_ParentCardActiveSkill.Find( "LabelName" ).GetComponent<UILabel>();
        UILabel LabelDesc = m_ParentCardActiveSkill.Find( "LabelDesc" ).GetComponent<UILabel>();
        UILabel LabelCoolTime = m_ParentCardActiveSkill.Find( "LabelCoolTime" ).GetComponent<UILabel>();

        if( _skill != null )
        {
            LabelName.text = DBManager.Instance.GetText( "ui_ch_active_skill" ) + " : " + DBManager.Instance.GetText( _skill.Sk_na_id_Symbol );
            LabelDesc.text = _skill.GetDescStr( CardInfo.data.Lv, CardInfo.data.MainSkLv );
            LabelCoolTime.text = string.Format( DBManager.Instance.GetText( "ui_talant_cooltime" ), _skill.Sk_Cool );
        }
        else
        {
            LabelName.text = string.Empty;
            LabelDesc.text = string.Empty;
            LabelCoolTime.text = string.Empty;
        }
    }

    void SetGameStat( Transform Parent, float fValue, bool bPercent = true )
    {
        UILabel Label = Parent.Find( "ValLabel" ).GetComponent<UILabel>();
        Label.text = string.Format( bPercent == true ? "{0:f1}%" : "{0:f1}", fValue );
    }

    void SetGameStat( Transform Parent, int nValue )
    {
        UILabel Label = Parent.Find( "ValLabel" ).GetComponent<UILabel>();
        Label.text = nValue.ToString();
    }

    void SetGameStat( Transform Parent, string strValue )
    {
        UILabel Label = Parent.Find( "ValLabel" ).GetComponent<UILabel>();
        Label.text = strValue;
    }

    /// <summary>
    /// Builds the buff text in two passes and writes it to the LabelBuff of whichever panel is
    /// visible.
    /// </summary>
    void SetBuffSkillEffect( Card CardInfo )
    {
        StringBuilder stb = new StringBuilder();
        // Holds the skill IDs already written: it blocks repeats in the first pass and signals
        // when a comma separator is needed.
        List<int> ListSkill = new List<int>();

        foreach( SKCardEffect cardEffect in CardInfo.ListSKEffect.Where( prop => prop.IsValidConditionList() ) )
        {
            Skill _skill = DBManager.Instance.GetSkill( cardEffect.SkillId );
            // Skills that are not active are listed only when their data sets the buff-effect
            // flag.
            if( cardEffect.SkillType != eSkType.active && _skill.Sk_skill_buffeffect == 0 )
                continue;

            bool bExistSkill = false;
            foreach( int nSkill in ListSkill )
            {
                if( nSkill == _skill.Sk_ID )
                    bExistSkill = true;
            }

            if( bExistSkill == true )
            {
                continue;
            }

            // Only buff effects reach the text: duration skills show their effect count in
            // brackets, and skills that fire every turn show just their name.
            if( BattleSkillManager.Instance.IsSkillEffectBuff( cardEffect.eSkillEffect ) == true )
            {
                if( ListSkill.Count > 0 )
                    stb.Append( ", " );

                if( BattleSkillManager.Instance.IsEffectActiveCountMaintainSkill( _skill ) == true )
                {
                    // 지속 스킬일 경우는 (n)턴 형식으로 표현
                    stb.Append( string.Format( "{0}({1})", DBManager.Instance.GetText( _skill.Sk_na_id_Symbol ), cardEffect.EffectCount ) );
                }
                else if( BattleSkillManager.Instance.IsEffectActiveCountExecuteSkill( _skill ) == true )
                {
                    // 발동 횟수인 스킬일 경우는 HUD로 보여준다.
                    continue;
                }
                else
                {
                    // 매턴 발동되는 스킬일 경우는 이름만
                    stb.Append( DBManager.Instance.GetText( _skill.Sk_na_id_Symbol ) );
                }

                // Execute-count skills leave the branch above before this line, so they are not
                // recorded and can appear in the second pass.
                ListSkill.Add( _skill.Sk_ID );
            }
        }

        // Execute-count skills are appended with their SkillCount, such as Name(2), with no repeat
        // check.
        foreach( ActiveCountExeSkill actCntSkill in CardInfo.ListActCountExeSkill )
        {
            Skill _skill = DBManager.Instance.GetSkill( actCntSkill.SkillId );

            if( ListSkill.Count > 0 )
                stb.Append( ", " );

            stb.Append( string.Format( "{0}({1})", DBManager.Instance.GetText( _skill.Sk_na_id_Symbol ), actCntSkill.SkillCount ) );

            ListSkill.Add( _skill.Sk_ID );
        }

        UILabel Label = null;
        if( ValidActiveSkill == true )
        {
            Label = m_ParentCardActiveSkill.Find( "LabelBuff" ).GetComponent<UILabel>();
        }
        else
        {
            Label = m_ParentCardNonActiveSkill.Find( "LabelBuff" ).GetComponent<UILabel>();
        }

        // The label gets the localized prefix followed by the joined entries, such as Name(3),
        // Name.
        Label.text = DBManager.Instance.GetText( "ui_talent_effectnow" ) + stb.ToString();
    }
}

/*
 * Tracks pooled HP for a player's three lines: forwards, midfield, and defence together with the
 * goalkeeper. InitContent stores the owner and rebuilds the HPInfo entries, summing the MaxHP of
 * the cards each line covers and starting every line at full HP. HPInfo clamps HP to the range 0
 * to MaxHP on every set.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;

public class HPInfo
{
    private float m_fHP;
    public float MaxHP;

    public float HP
    {
        get { return m_fHP; }
        // MaxHP must be set before HP, because any value above the current MaxHP is cut down to
        // it.
        set 
        {
            m_fHP = value;

            if (m_fHP < 0.0f) m_fHP = 0.0f;
            else if (m_fHP > MaxHP) m_fHP = MaxHP ;

        }
    }
}


public class CBattleLineContent
{

    private enum eLINE
    {
        FW = 0,
        MF,
        DFGK,
        MAX
    }

    public User Owner;
    public HPInfo[] arHPInfo = new HPInfo[3];

    public CBattleLineContent()
    {

    }

    public void InitContent(User player)
    {
        this.Owner = player;
        InitHP();
    }

    private void InitHP()
    {
        // Set New HPInfo
        arHPInfo[0] = new HPInfo();
        arHPInfo[1] = new HPInfo();
        arHPInfo[2] = new HPInfo();

        // Set Fomation Card HP
        // FW
        int nCardCont = Owner.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_FW);
        int nIndexOffset = 0;
        for (int i = 0; i < nCardCont; i++)
        {
            // MaxHP is built up with +=, which relies on the fresh HPInfo created above starting
            // at 0.
            arHPInfo[0].MaxHP += Owner.GetCard(nIndexOffset + i).MaxHP;
        }

        // MF
        nCardCont = Owner.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_MF);
        // Each line's cards are read as a consecutive run that starts at the index
        // GetFormationTotalCount returns for the preceding position.
        nIndexOffset = Owner.GetFormationTotalCount(eBATTLEPLAY_POSITION.POS_FW);
        for (int i = 0; i < nCardCont; i++)
        {            
            arHPInfo[1].MaxHP += Owner.GetCard(nIndexOffset + i).MaxHP;
        }

        // DF, GK
        nCardCont = Owner.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_DF);
        // DF and GK counts are added together so both positions share the third HPInfo.
        nCardCont += Owner.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_GK);
        nIndexOffset = Owner.GetFormationTotalCount(eBATTLEPLAY_POSITION.POS_MF);
        for (int i = 0; i < nCardCont; i++)
        {
            arHPInfo[2].MaxHP += Owner.GetCard(nIndexOffset + i).MaxHP;
        }

        // Set Cur HP
        for (int i = 0; i < (int)eLINE.MAX; i++)
        {
            // Setting HP to MaxHP passes the clamp unchanged, so each line starts full. A line
            // with no cards has both MaxHP and HP at 0.
            arHPInfo[i].HP = arHPInfo[i].MaxHP;
        }

    }
}

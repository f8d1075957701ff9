/*
 * Controls a battle command button that slides in and out, can be enabled or disabled, and shows a
 * gauge of skill spirit sprites. ShowCommand moves the button from StartPos to BouncePos, and
 * MoveGoalPos then chains a second move to GoalPos. HideCommand slides it from GoalPos back to
 * StartPos while fading out. Awake caches the BattleCommandBtn child, which SetEnable relies on.
 */
using System;
using System.Linq;

using UnityEngine;
using Math = System.Math;

public class CBattleCommand : MonoBehaviour
{
    private Transform m_transform;
    private Transform m_transCommandBtn;
    private float MaxSpiritWidth = 38.0f;
    private float SprSpiritHeight = 10.0f;


    public Vector3 StartPos;
    public Vector3 GoalPos;
    public Vector3 BouncePos;

    public TweenPosition TwPos;
    public TweenAlpha TwAlpha;
    public CDelaySpriteAnimation m_DelaySprAnim;
    void Awake()
    {
        m_transform = transform;

        m_transCommandBtn = m_transform.Find("BattleCommandBtn");
    }

    public void SetEnable(bool bEnable, string LabelName, string FuncName)
    {
        m_transCommandBtn.Find("Enable").gameObject.SetActive(bEnable);
        m_transCommandBtn.Find("Disable").gameObject.SetActive(!bEnable);

        // A disabled button loses its collider and its message function, so it can neither be
        // clicked nor send a message.
        m_transCommandBtn.collider.enabled = bEnable;
        m_transCommandBtn.Find("LabelName").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(LabelName);

        if (bEnable)
        {
            m_transCommandBtn.GetComponent<UIButtonMessage>().functionName = FuncName;
        }
        else
        {
            m_transCommandBtn.GetComponent<UIButtonMessage>().functionName = string.Empty;
        }     

        m_DelaySprAnim.Initialize();
    }

    public void ShowCommand()
    {
        TwPos.enabled = true;
        TwPos.from = StartPos;
        TwPos.to = BouncePos;
        TwPos.onFinished = MoveGoalPos;
        // Reset after setting from and to makes the tween restart from StartPos instead of
        // continuing from where it was.
        TwPos.Reset();

        TwAlpha.Play(true);
        TwAlpha.Reset();
    }

    public void MoveGoalPos(UITweener tween)
    {
        // The positions come from the CBattleCommand on the finished tween's object. Clearing
        // onFinished stops this second move from chaining again.
        CBattleCommand script = tween.GetComponent<CBattleCommand>();

        tween.enabled = true;
        TwPos.from = script.BouncePos;
        TwPos.to = script.GoalPos;
        TwPos.onFinished = null;
        TwPos.Reset();
    }
    public void HideCommand(UITweener.OnFinished EndHideCommand = null)
    {
        // If the tween's object is inactive nothing happens, and EndHideCommand is never called.
        if (TwPos.gameObject.activeSelf == false)
        {
            return;
        }

        TwPos.enabled = true;
        TwPos.from = GoalPos;
        TwPos.to = StartPos;
        TwPos.onFinished = EndHideCommand;
        TwPos.Reset();

        TwAlpha.Play(false);
        TwAlpha.Reset();
    }

    public void SetEnableSkillSpirits(bool bEnable, Skill ActiveSkillData, BattleCard SkillCard)
    {
        Transform SkillSpiritsParent = m_transform.Find("SkillSpirits");
        SkillSpiritsParent.gameObject.SetActive(bEnable);

        if (!bEnable)
        {
            return;
        }


        Transform Spirits = SkillSpiritsParent.Find("Spirits");

        // The need is a fractional count of spirits. Spr{i} is shown full for each whole unit and
        // scaled down for any remainder. Every index below childCount needs a matching child named
        // Spr{i}.
        float nNeedSkillSpirits = BattlePlayManager.Instance.GetRateNeedSkillSpirits(SkillCard.m_CardInfo);

        for (int i = 0; i < Spirits.childCount; i++)
        {
            GameObject obj = Spirits.Find(string.Format("Spr{0}", i)).gameObject;

            // Example: a need of 2.5 with MaxSpiritWidth 38 gives Spr0 and Spr1 at width 38 and
            // Spr2 at width 19, and Spr3 and above are hidden.
            bool bSpiritEnable = (i <= (int)nNeedSkillSpirits) ? true : false;
            obj.SetActive(bSpiritEnable);

            if (bSpiritEnable == true)
            {
                // With a whole-number need such as 2.0, Spr2 passes the index test but has nothing
                // left to fill, so it is hidden here.
                if ((nNeedSkillSpirits - i) > 0.0f)
                {
                    float fWidth = Math.Min((nNeedSkillSpirits - i) * MaxSpiritWidth, MaxSpiritWidth);
                    obj.GetComponent<UISprite>().transform.localScale = (Vector3.right * fWidth) + (Vector3.up * SprSpiritHeight);
                    obj.GetComponent<CSwitchOnOff2>().enabled = true;
                }
                else
                {
                    obj.SetActive(false);
                    obj.GetComponent<CSwitchOnOff2>().enabled = false;
                }
            }
            else
            {
                obj.SetActive(false);
                obj.GetComponent<CSwitchOnOff2>().enabled = false;
            }
        }
    }
}

/*
 * Runs a card-management pop-up menu that opens and closes through a set of tweens and registers
 * with the back-button manager while enabled. Each card button posts a named message through
 * MsgOverScenesManager and then loads the shared CARDMANAGE sub-scene, so the message is queued
 * before that scene starts. The menu is then hidden at once, without animation. The spirit-stone
 * button opens a message box instead, and some buttons advance the tutorial when it is at a
 * matching step. Open ignores calls that would not change the shown state, so Toggle and the back
 * button act only on a real change.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardManageSubMenu : MonoBehaviour
{
    public List<UITweener> m_ContentTwList;

    /// <summary>
    /// Holds the state last requested through Open, not whether the tweens have finished.
    /// </summary>
    bool m_IsShow = false;

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void Open(bool flag, bool bImmediate = false)
    {
        if (m_IsShow == flag) return; // do not toggle if already the same..

        m_IsShow = flag;

        if (bImmediate)
        {
            this.gameObject.SetActive(flag);
            return;
        }

        // The first tween's onFinished carries the hide. It is cleared when opening, so an earlier
        // close callback cannot deactivate the menu after it reappears. It is set when closing, so
        // the object is deactivated only after the reverse play ends.
        if (flag)
        {
            m_ContentTwList[0].onFinished = null;
            this.gameObject.SetActive(true);
        }
        else
        {
            m_ContentTwList[0].onFinished = (UITweener tween) =>
            {
                this.gameObject.SetActive(false);
            };
        }

        foreach (var i in m_ContentTwList)
        {
            // Opening plays forward with a slower bounce of 0.25 s, and closing plays in reverse
            // with a quicker ease-out of 0.1 s.
            i.duration = (flag ? 0.25f : 0.1f);
            i.method = (flag ? UITweener.Method.BounceIn : UITweener.Method.EaseOut);
            i.Play(flag);
            i.Reset(); // ready to play animation at once, not waiting a frame.
        }
    }

    public void Toggle()
    {
        Open(!m_IsShow, false);
    }

    void FormationBtnClick()
    {
		//튜토리얼 포메이션 확인시 다음 스텝으로.
		if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_FORMAION6))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}

        Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectFormation", null);
        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject);

        // close sub menu after changing scene
        Open(false, true);
    }

    void EnchantBtnClick()
    {
		if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_ENCHANT4))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
        Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectEnchant", null);
        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject);

        // close sub menu after changing scene
        Open(false, true);
    }

    void EvolutionBtnClick()
    {
        Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectUpgrade", null);
        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject);

        // close sub menu after changing scene
        Open(false, true);
    }

    void SellBtnClick()
    {
        Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectSell", null);
        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject);

        // close sub menu after changing scene
        Open(false, true);
    }

    void SpiritStoneBtnClick()
    {
		// Both branches open the same box and differ only in the last argument: false while a
		// trigger tutorial is in progress, true otherwise.
		if( SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.TRIGGER) )
		{
            MsgBoxManager.Instance.SpiritStoneMain.Open(false, null, null, false, false);
		}
		else
		{
            MsgBoxManager.Instance.SpiritStoneMain.Open(false, null, null, false, true);
        }
	
        // close sub menu after changing scene
        Open(false, true);
		
		// The tutorial advances only after the box has opened and the menu has closed, and only at
		// trigger state 5.
		if( SingletonBehaviour<TutorialManager>.Instance.IsTriggerState(5) )
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
    }

    /// <summary>
    /// The back button closes with animation, unlike the button handlers, which close immediately.
    /// </summary>
    public void AppBackButtonClick()
    {
        Open(false, false);
    }
}

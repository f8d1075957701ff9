/*
 * Controls the card-management sub-scene: four tab pages (formation, enchant, upgrade, sell), each
 * switched by a radio checkbox, plus a shared card list. Awake fills in the localized tab labels,
 * routes each checkbox change to its tab page and publishes the static Instance. Start runs Awake
 * if it has not run, starts or reloads the card list, stops the tab group from being left empty
 * and replays the entry slide-in tweens. The back button advances certain tutorial steps and
 * unloads the sub-scene, and OnUnload unchecks the active tab.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardManageMain : MonoBehaviour
{
    private void Awake()
    {
        // Start may call Awake directly, and this guard stops a second run from adding the
        // checkboxes to m_RadioBtnList twice.
        if (this.IsAwaked)
        {
            return;
        }
        // Instance points to the most recently awakened object; OnDestroy sets it back to null.
        CardManageMain.Instance = this;
        this.IsAwaked = true;
        this.m_FormationLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_menu_formation");
        this.m_EnchantLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_menu_enchant");
        this.m_UpgradeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_guide_special_training_main");
        this.m_SellLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_menu_sell");
        // Each checkbox passes its on/off state to the matching tab page.
        this.m_FormationRadioBtn.onStateChange = delegate (bool state)
        {
            this.m_FormationTap.OnStateChange(state);
        };
        this.m_EnchantRadioBtn.onStateChange = delegate (bool state)
        {
            this.m_EnchantTap.OnStateChange(state);
        };
        this.m_UpgradeRadioBtn.onStateChange = delegate (bool state)
        {
            this.m_UpgradeTap.OnStateChange(state);
        };
        this.m_SellRadioBtn.onStateChange = delegate (bool state)
        {
            this.m_SellTap.OnStateChange(state);
        };
        // The list is used only to switch optionCanBeNone on all four checkboxes together.
        this.m_RadioBtnList.Add(this.m_FormationRadioBtn);
        this.m_RadioBtnList.Add(this.m_EnchantRadioBtn);
        this.m_RadioBtnList.Add(this.m_UpgradeRadioBtn);
        this.m_RadioBtnList.Add(this.m_SellRadioBtn);
    }
    public bool IsStarted { get; private set; }

    private void OnEnable()
    {
        // Registers for back-button handling on every enable; in this code it is removed only in
        // OnClickPrevSceneBtn.
        AppBackButtonManager.Instance.AddObject(this);
    }

    public void Start()
    {
        if (!this.IsAwaked)
        {
            this.Awake();
        }
        // On the first visit the card list is started; on later Start calls it is reloaded from
        // the inventory instead.
        if (!this.m_CardListUI.IsStarted)
        {
            this.m_CardListUI.Start();
        }
        else
        {
            this.m_CardListUI.LoadFromInven(true);
        }
        foreach (UICheckbox radioBtn in this.m_RadioBtnList)
        {
            // With optionCanBeNone false, the radio group cannot be left with no tab checked.
            radioBtn.optionCanBeNone = false;
        }
        Singleton<MsgOverScenesManager>.Instance.PopAllMsg(base.gameObject);
        TweenPosition component = this.m_CardListUI.GetComponent<TweenPosition>();
        // Snapping to the from position before Play makes the slide-in start from the beginning on
        // repeat visits too.
        component.position = component.from;
        component.Play(true);
        component.Reset();
        this.m_TitleBarTw.position = this.m_TitleBarTw.from;
        this.m_TitleBarTw.Play(true);
        this.m_TitleBarTw.Reset();
        this.IsStarted = true; 
    }

    private void OnDestroy()
    {
        this.IsAwaked = false;
        this.IsStarted = false;
        CardManageMain.Instance = null;
    }

    private void OnDisable()
    {
        // Runs on every disable, so leaving the scene always calls Inventory.ClearNew.
        Singleton<Inventory>.Instance.ClearNew();
    }

    public void OnUnload()
    {
        foreach (UICheckbox radioBtn in this.m_RadioBtnList)
        {
            bool isChecked = radioBtn.isChecked;
            if (isChecked)
            {
                // Unchecking needs optionCanBeNone set first, or the group would refuse to drop
                // its last checked box. Start sets it back to false.
                radioBtn.optionCanBeNone = true;
                radioBtn.isChecked = false;
            }
        }
    }

    public void OnClickPrevSceneBtn()
    {
        // The two checks run one after the other, so an advance made by the first can make the
        // second match and advance again.
        if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_FORMAION15))
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
        if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_ENCHANT14))
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
        // Unregistered before unloading so the back button stops routing here.
        AppBackButtonManager.Instance.RemoveObject(this);
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.CARDMANAGE, false);
    }

    public void OnRefreshFavorite()
    {
        // Only the first active tab among enchant, sell and upgrade is refreshed; the formation
        // tab is not refreshed here.
        if (this.m_EnchantTap.gameObject.activeSelf)
        {
            this.m_EnchantTap.GetComponent<EnchantTap>().OnRefreshFavorite();
        }
        else
        {
            if (this.m_SellTap.gameObject.activeSelf)
            {
                this.m_SellTap.GetComponent<SellTap>().OnRefreshFavorite();
            }
            else
            {
                if (this.m_UpgradeTap.gameObject.activeSelf)
                {
                    this.m_UpgradeTap.GetComponent<UpgradeTap>().OnRefreshFavorite();
                }
            }
        }
    }

    public void OnEvolutionFinished()
    {
        // Picks the first active tab in the order formation, enchant, upgrade, sell. If none is
        // active, nothing is reloaded.
        GameObject activeTab = null;
        if (this.m_FormationTap.gameObject.activeSelf)
        {
            activeTab = this.m_FormationTap.gameObject;
        }
        else
        {
            if (this.m_EnchantTap.gameObject.activeSelf)
            {
                activeTab = this.m_EnchantTap.gameObject;
            }
            else
            {
                if (this.m_UpgradeTap.gameObject.activeSelf)
                {
                    activeTab = this.m_UpgradeTap.gameObject;
                }
                else
                {
                    if (this.m_SellTap.gameObject.activeSelf)
                    {
                        activeTab = this.m_SellTap.gameObject;
                    }
                }
            }
        }
        if (activeTab != null)
        {
            // Deactivating the tab before the reload and reactivating it afterwards puts the tab
            // page through its disable and enable callbacks around the new card list.
            activeTab.SetActive(false);
            this.m_CardListUI.LoadFromInven(true);
            activeTab.SetActive(true);
        }
    }

    private void SelectFormation()
    {
        // Setting isChecked fires onStateChange, which passes the new state to the matching tab
        // page.
        this.m_FormationRadioBtn.isChecked = true;
    }

    private void SelectEnchant()
    {
        this.m_EnchantRadioBtn.isChecked = true;
    }

    private void SelectUpgrade()
    {
        this.m_UpgradeRadioBtn.isChecked = true;
    }

    private void SelectSell()
    {
        this.m_SellRadioBtn.isChecked = true;
    }

    /// <summary>
    /// The back button takes the same path as the on-screen previous-scene button.
    /// </summary>
    public void AppBackButtonClick()
    {
        this.OnClickPrevSceneBtn();
    }

    public static CardManageMain Instance { get; private set; }
    public bool IsAwaked { get; private set; }

    public UICheckbox m_FormationRadioBtn;

    public UICheckbox m_EnchantRadioBtn;

    public UICheckbox m_UpgradeRadioBtn;

    public UICheckbox m_SellRadioBtn;

    public TabPageBehaviour m_FormationTap;

    public TabPageBehaviour m_EnchantTap;

    public TabPageBehaviour m_UpgradeTap;

    public TabPageBehaviour m_SellTap;

    public CardListUI m_CardListUI;

    public TweenPosition m_TitleBarTw;

    public UILabel m_FormationLabel;

    public UILabel m_EnchantLabel;

    public UILabel m_UpgradeLabel;

    public UILabel m_SellLabel;

    private List<UICheckbox> m_RadioBtnList = new List<UICheckbox>();
}

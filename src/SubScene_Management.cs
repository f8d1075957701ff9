/*
 * Prepares the management screen. On load it gives nine slot buttons MenuMain's background
 * draggable panel and exposes the skill popup on MenuMain. It then creates and opens
 * ManagementMain. On unload it clears the popup reference and calls ManagementMain's OnDestroy
 * directly.
 */
using UnityEngine;
public class SubScene_Management : SubScene
{
	public ManagementMain		m_ManagementMain;
	public ManagerUseSkillPopup m_ManagerUseSkillPopup;

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.MANAGEMENT; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			// GetComponent runs on every load; if the background has no UIDraggablePanel, each
			// slot button gets null.
			UIDraggablePanel draggablePanel = MenuMain.instance.background.GetComponent<UIDraggablePanel>();
			this.m_ManagementMain.m_SponsorSlot.m_SlotBtn.draggablePanel		= draggablePanel;
			this.m_ManagementMain.m_SubSponsorSlot.m_SlotBtn.draggablePanel		= draggablePanel;
			this.m_ManagementMain.m_TrainerSlot.m_SlotBtn.draggablePanel		= draggablePanel;
			this.m_ManagementMain.m_SubTrainerSlot.m_SlotBtn.draggablePanel		= draggablePanel;
			this.m_ManagementMain.m_ScouterSlot.m_SlotBtn.draggablePanel		= draggablePanel;
			this.m_ManagementMain.m_SubScouterSlot.m_SlotBtn.draggablePanel		= draggablePanel;
			this.m_ManagementMain.m_SponsorSlotJP.m_SlotBtn.draggablePanel		= draggablePanel;
			this.m_ManagementMain.m_TrainerSlotJP.m_SlotBtn.draggablePanel		= draggablePanel;
			this.m_ManagementMain.m_ScouterSlotJP.m_SlotBtn.draggablePanel		= draggablePanel;

			// Without MenuMain, the slot buttons keep their current draggable panels and the popup
			// is not exposed.
			MenuMain.instance.ManagerUseSkillPopup	= this.m_ManagerUseSkillPopup;
		}

		// CreateInstance is called before Open.
		m_ManagementMain.CreateInstance();
		this.m_ManagementMain.Open();
	}

	public override void OnUnload()
	{
		base.OnUnload();

		if(MenuMain.instance != null)
		{
			MenuMain.instance.ManagerUseSkillPopup = null;
		}

		// This runs during OnUnload, before UnloadSubScene destroys the sub-scene's object.
		m_ManagementMain.OnDestroy();
	}
}

/*
 * Builds and shows the row of content buttons for the match menu. The first init instantiates one
 * prefab for each allowed content value from 0 to 4. It wires each button's press to
 * onButtonPress_ plus its index, sets its MenuContent lock state and adds a GameMenu component
 * named after the content. Later inits only refresh the lock states. setOpen and setClose play the
 * panel's position tween and register or unregister it with AppBackButtonManager, whose back press
 * returns to the previous menu.
 */
using UnityEngine;
using System.Collections;

public class MenuContents : MonoBehaviour {

    /// <summary>
    /// Buttons are laid out from x = -336 in 224-unit steps. The five created buttons sit at -336,
    /// -112, 112, 336 and 560.
    /// </summary>
    private const float c_fStartPosX = -336f;
    private const float c_fContentSize = 224f;
	
    public GameObject contentPrefab;
    public UIDraggablePanel dragPanel;

    private ArrayList contentButtons;
	
	public void init() {
        if (null == contentButtons) {

            contentButtons = new ArrayList();
            float fPosX = c_fStartPosX;
            for (int i = 0; i < 5; ++i) {

                // Skipped values do not advance fPosX, so the created buttons stay packed without
                // gaps.
                if (IsCreateContent((eCONTENT)i) == false) { continue; }
                
                GameObject obj = (GameObject)UnityEngine.Object.Instantiate(this.contentPrefab, new Vector3(1, 1, 1), Quaternion.identity);
                obj.transform.parent = gameObject.transform;
                obj.name = "ContentButton_" + i;
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.localPosition = new Vector3(fPosX, -30, 0);


                UIButtonMessage msg = obj.AddComponent<UIButtonMessage>();
                msg.target = this.gameObject;
                // The message name is built from the index, so every created index needs a
                // matching onButtonPress_ method below.
                msg.functionName = "onButtonPress_" + i;

                UIDragPanelContents contents = obj.GetComponent<UIDragPanelContents>();
                contents.draggablePanel = this.dragPanel;
                eCONTENT contentType = (eCONTENT)i;
                MenuContent menuContent = obj.GetComponent<MenuContent>();
                if (IsOpenContent(contentType)) {
                    menuContent.init(false, contentType);
                } else {
                    menuContent.init(true, contentType);
                }
                // Adds a component by type name, GameMenu plus the content type; onButtonPress_0
                // later fetches a GameMenu from the button.
                obj.AddComponent(string.Format("GameMenu{0}",contentType.ToString()));
                this.contentButtons.Add(obj);
                fPosX += c_fContentSize;
            }
        } else { // 이게 OnEnable로 불릴때마다 불리는데 일단 컨텐츠 자유롭게 낼 수 있다고 해서 여기서 조정

            // On each later init only the lock state of the existing buttons is recomputed; no
            // buttons are added or removed.
            foreach (GameObject obj in this.contentButtons) {
                MenuContent menuContent = obj.GetComponent<MenuContent>();
                if (menuContent != null) {
                    eCONTENT contentType = menuContent.ContentType;
                    menuContent.init((IsOpenContent(contentType) == false), contentType);
                }
            }
        }
		
		setOpen();
    }


    bool IsOpenContent(eCONTENT eContent) {
        switch (eContent) {
            case eCONTENT.NORMAL:
            case eCONTENT.SPECIAL:
            case eCONTENT.COLOSSEUM:
            case eCONTENT.PVP:
            case eCONTENT.ALLSTAR:
                return true;
            default:
                return false;
        }
    }

    bool IsCreateContent(eCONTENT eContent) {
        switch (eContent) {
            case eCONTENT.NORMAL:
            case eCONTENT.SPECIAL:
            case eCONTENT.COLOSSEUM:
            case eCONTENT.PVP:
            case eCONTENT.ALLSTAR:
                return true;
            default:
                return false;
        }
    }

	public void setOpen() {
        // contentButtons is created in init, so init must have run before this.
        foreach (GameObject content in contentButtons) {

            MatchButtonInfo buttonInfo = content.transform.Find("UnLockGroup").GetComponentInChildren<MatchButtonInfo>();
            if (buttonInfo != null) {
                buttonInfo.Reset();
            }
        }
		
		open(true);

        // The check keeps the panel registered only once even when setOpen runs again.
        if (!AppBackButtonManager.Instance.IsHaveObject(this)) {
            AppBackButtonManager.Instance.AddObject(this);
        }
	}
	
	public void setClose() {
		open(false);

        if (AppBackButtonManager.Instance.IsHaveObject(this)) {
            AppBackButtonManager.Instance.RemoveObject(this);
        }
	}
	
	void open(bool flag) {
		TweenPosition tween = GetComponent<TweenPosition>();
		tween.Play(flag);
		tween.Reset();
	}
	
    public void onButtonPress_0(GameObject BtnObject) {
        // Locked buttons ignore the press. The list closes only when SetGameMenu returns true, but
        // the tutorial step advances either way.
        if (BtnObject.GetComponent<MenuContent>().isLock == false) {

            MenuMain.instance.SetPopupMenuUnShow();
			
			if ( BtnObject.GetComponent<GameMenu>().SetGameMenu(null) ) {
	            setClose();				
			}

            if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH4)) {
                SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
            }
        }
    }


    /// <summary>
    /// Indices 1 to 4 exist only as message targets and share the same handler.
    /// </summary>
    public void onButtonPress_1(GameObject BtnObject) {
        this.onButtonPress_0(BtnObject);
    }

    public void onButtonPress_2(GameObject BtnObject) {
        this.onButtonPress_0(BtnObject);
    }

    public void onButtonPress_3(GameObject BtnObject) {
		this.onButtonPress_0(BtnObject);
    }

    public void onButtonPress_4(GameObject BtnObject) {
        this.onButtonPress_0(BtnObject);
    }

    public void AppBackButtonClick() {
        // Unregisters itself after navigating back, so the manager does not call it again.
        MenuMain.instance.onGotoBack();
        AppBackButtonManager.Instance.RemoveObject(this);
    }
}

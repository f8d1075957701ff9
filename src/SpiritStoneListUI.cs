/*
 * Shows the spirit stone inventory as a sorted, filtered list split into pages, one stone per
 * content slot. LoadFromInven copies the inventory into m_CachedStoneList. A filter fills
 * m_FilterdStoneList, SortList orders it with the comparison for the current category, and the
 * CurPage setter clamps the page and calls Render to fill the slots. Start has to run first: it
 * sets the labels, wires the slot buttons and page dragging, then calls Init, which loads at once
 * or asks the server and waits in Update. The static m_Prev fields carry the last chosen sort over
 * to instances created later.
 */
using UnityEngine;
using System.Collections.Generic;
public class SpiritStoneListUI : MonoBehaviour
{
	public enum eSortType
	{
		HIGH = 1,
		LOW = -1,
	}
	
	public enum eSortCategory
	{
		ELEMENT = 1,
		LV,
		GRADE,
		VALUE,
		GET,
		ZODIAC,
	}
	public enum eFilterCategory
	{
		All = 0,
		Fire,
		Electric,
		Wind,
		Light,
		Darkness,
		MN,
	}
	
	/// <summary>
	/// The slots on one page; its Count sets CntPerPage, so the page size equals the number of
	/// slots.
	/// </summary>
	public List<SpiritStoneListUIContent> m_StoneContentList;
	
	public GameObject m_SortOptionListObj;
	public UIButton m_SortCategoryBtn;
	public UIButton m_SortTypeBtn;
	public UISprite m_SortTypeBtnHighLowIcon;
	
	public UILabel m_StoneCntLabel;
	
	public UICheckbox m_AllFilterBtn;
	public UICheckbox m_FireFilterBtn;
	public UICheckbox m_WindFilterBtn;
	public UICheckbox m_ElectricFilterBtn;
	public UICheckbox m_LightFilterBtn;
	public UICheckbox m_DarknessFilterBtn;
	public UICheckbox m_MnFilterBtn;
	
	public UILabel m_PageLabel;
	public UIButton m_PrevBtn;
	public UIButton m_NextBtn;
	public UIDraggablePanel m_ScrollPanel;
	
	public System.Action<SpiritStoneListUIContent> OnClickContentFunc { private get; set; }
	public System.Action<eSortCategory> OnSortFunc { private get; set; }
	
	/// <summary>
	/// A snapshot of every inventory stone. The Check methods, UncheckAll and ForEach read it, and
	/// the filters copy from it.
	/// </summary>
	private List<SpiritStone> m_CachedStoneList = new List<SpiritStone>();
	/// <summary>
	/// The stones that passed the current filter, in sort order; paging and Render index into this
	/// list.
	/// </summary>
	private List<SpiritStone> m_FilterdStoneList = new List<SpiritStone>();
	
	private int m_CurPage = 1;
	
	private static Color m_SelectedCategoryColor = new Color(0.305882365f, 0.8235294f, 0.996078432f);
	
	/// <summary>
	/// Static, so the last category picked from the sort menu is what a new instance starts with
	/// through the initializer below.
	/// </summary>
	private static eSortCategory m_PrevSortCategory = eSortCategory.VALUE;
	private eSortCategory m_SortCategory = m_PrevSortCategory;
	private static eSortType m_PrevSortType = eSortType.HIGH;
	private eSortType m_SortType = m_PrevSortType;
	
	private Dictionary<eSortCategory, System.Comparison<SpiritStone>> m_SortFuncDic = new Dictionary<eSortCategory, System.Comparison<SpiritStone>>();
	private Dictionary<eSortType, string> m_SortTypeBtnSprDic = new Dictionary<eSortType, string>();
	private Dictionary<eSortCategory, string> m_SortCategoryStrDic = new Dictionary<eSortCategory, string>();
	
	private StoneCollectionPopupBehaviour m_StoneInfoPopup = null;
	
	/// <summary>
	/// Fills the maps that need no text lookup. The localized category labels are added later by
	/// InitSortDic.
	/// </summary>
	public SpiritStoneListUI() 
	{
		this.m_SortFuncDic.Add(eSortCategory.ELEMENT, new System.Comparison<SpiritStone>(this.SortByElement));
		this.m_SortFuncDic.Add(eSortCategory.LV, new System.Comparison<SpiritStone>(this.SortByLv));
		this.m_SortFuncDic.Add(eSortCategory.VALUE, new System.Comparison<SpiritStone>(this.SortByValue));
		this.m_SortFuncDic.Add(eSortCategory.GRADE, new System.Comparison<SpiritStone>(this.SortByGrade));
		this.m_SortFuncDic.Add(eSortCategory.GET, new System.Comparison<SpiritStone>(this.SortByGet));
		this.m_SortFuncDic.Add(eSortCategory.ZODIAC, new System.Comparison<SpiritStone>(this.SortByZodiac));
		this.m_SortTypeBtnSprDic.Add(eSortType.HIGH, "thumb_listBox_alignUp");
		this.m_SortTypeBtnSprDic.Add(eSortType.LOW, "thumb_listBox_alignDown");
	}
	
	private void InitSortDic()
	{
		// The Count check makes repeat calls harmless, since adding a key that already exists
		// would throw.
		if (this.m_SortCategoryStrDic.Count == 0)
		{
			this.m_SortCategoryStrDic.Add(eSortCategory.ELEMENT, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_attribute"));
			this.m_SortCategoryStrDic.Add(eSortCategory.LV, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_enchant"));
			// VALUE has no text label; RefreshSortCategoryBtn shows the "Stars" child for it.
			this.m_SortCategoryStrDic.Add(eSortCategory.VALUE, string.Empty);
			this.m_SortCategoryStrDic.Add(eSortCategory.GRADE, SingletonBehaviour<DBManager>.Instance.GetText("ui_advice_spirit_grade_title"));
			this.m_SortCategoryStrDic.Add(eSortCategory.GET, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_get"));
			this.m_SortCategoryStrDic.Add(eSortCategory.ZODIAC, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_zodiac"));
		}
	}
	
	public StoneCollectionPopupBehaviour StoneInfoPopup 
	{
		get
		{
			// Created on first access only, from the resource prefab, and parented under this
			// object at a fixed local position.
			if (m_StoneInfoPopup == null)
			{
				GameObject go = Instantiate(Resources.Load("Prefab/StoneInfoPopup")) as GameObject;
				go.transform.parent = gameObject.transform;
				go.transform.localPosition = new Vector3(257f, 24f, -50f);
				go.transform.localScale = Vector3.one;
				go.name = "StoneInfoPopup";
				m_StoneInfoPopup = go.GetComponent<StoneCollectionPopupBehaviour>();
			}
			return m_StoneInfoPopup;
		}
	}
	
	public bool IsStoneInfoPopupOpen()
	{
		// Checks the field, not the property, so asking never creates the popup.
		return m_StoneInfoPopup != null && m_StoneInfoPopup.gameObject.activeSelf;
	}
	
	
	public int CurPage 
	{
		get { return m_CurPage; }
		private set
		{
			// Clamps to the range 1 to MaxPage. For example, 5 with MaxPage 3 gives 3, and 0 gives
			// 1. It then enables Prev/Next only where a move is possible and redraws.
			int maxPage = MaxPage;
			m_CurPage = Mathf.Min(maxPage, value);
			m_CurPage = Mathf.Max(1, m_CurPage);
			
			m_PrevBtn.SetEnableWithOtherWidgets(m_CurPage > 1);
			m_NextBtn.SetEnableWithOtherWidgets(m_CurPage < maxPage);
			
			Render();
		}
	}
	
	public int MaxPage 
	{
		get 
		{ 
			// An empty list counts as one stone, so there is always at least one page. With 25
			// stones and 10 slots: ceil(2.5) = 3.
			return Mathf.CeilToInt((float)((m_FilterdStoneList.Count == 0) ? 1 : m_FilterdStoneList.Count) / CntPerPage); 
		}
	}
	private int StartIdx { get { return (CurPage - 1) * CntPerPage; } }
	
	public int CntPerPage 
	{ 
		get { return m_StoneContentList.Count; }
	}
	
	public eSortCategory SortCategory { get { return m_SortCategory; } }
	
	public bool IsLoaded { get; private set; }
	public bool IsStarted { get; private set; }
	
	public eFilterCategory CurFilterCategory { get; private set; }
	
	public void Start()
	{
		InitSortDic();
		#region SortOptionList
		// Sets each sort option label by finding a child named after the enum value plus "/Label".
		Transform ListBoxTr = m_SortOptionListObj.transform.FindChild("ListBox");
		
		ListBoxTr.FindChild("TitleLabel").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array");
		
		foreach (eSortCategory sortCategory in System.Enum.GetValues(typeof(eSortCategory)))
		{
			UILabel sortCategoryLabel = ListBoxTr.FindChild(sortCategory.ToString() + "/Label").GetComponent<UILabel>();
			if (sortCategoryLabel != null) sortCategoryLabel.text = m_SortCategoryStrDic[sortCategory];
		}
		#endregion
		
		foreach(SpiritStoneListUIContent content in m_StoneContentList)
		{
			// Points each slot's button messages at this object so that OnClickContent and
			// OnLongPressContent receive them.
			content.GetComponent<UIButtonMessage>().target = gameObject;
		}
		m_ScrollPanel.onDragFinished = delegate() {
			// A horizontal drag of more than 50 units from the origin turns the page: dragging
			// left goes to the next page, dragging right to the previous one. Otherwise, or at the
			// first or last page, the panel snaps back.
			Vector3 diff = m_ScrollPanel.transform.localPosition - m_ScrollPanel.OriginPos;
			if (Mathf.Abs(diff.x) > 50)
			{
				if (diff.x < 0)
				{
					if (CurPage < MaxPage)
					{
						OnClickNextBtn();
						return;
					}
				}
				else
				{
					if (CurPage > 1)
					{
						OnClickPrevBtn();
						return;
					}
				}
			}
			m_ScrollPanel.ResetPositionOrigin();
		};
		
		TweenAlpha ta = m_ScrollPanel.GetComponent<TweenAlpha>();
		ta.onFinished = delegate(UITweener tween) {
			// After a page-turn tween the panel is moved back to its origin, because the drag
			// handler returns without resetting when it turns a page.
			m_ScrollPanel.ResetPositionOrigin();
		};
		
		Init();
	}
	
	public void Init()
	{
		IsStarted = true;
		RefreshSortCategoryBtn();
		RefreshSortTypeBtn();
		
		// If the inventory is not ready, it requests the item list and sets isWaitMsg so that
		// Update loads once the data arrives.
		if(Singleton<SpiritStoneInventory>.Instance.IsInit == false)
		{
			isWaitMsg = true;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(new CS_Item_List(), false);
		}
		else
		{
			LoadFromInven();
		}
	}

	private bool isWaitMsg = false;
	private void Update()
	{
		// Polls every frame only while a request is pending, then loads the list and refreshes
		// favorites on whichever of the three tabs are active.
		if(isWaitMsg && Singleton<SpiritStoneInventory>.Instance.IsInit == true)
		{
			isWaitMsg = false;

			LoadFromInven();

			if(SSSellTab.Instance != null && SSSellTab.Instance.gameObject.activeSelf == true)
			{
				SSSellTab.Instance.OnRefreshFavorite();
			}

			if(SSCombineTab.Instance != null && SSCombineTab.Instance.gameObject.activeSelf == true)
			{
				SSCombineTab.Instance.OnRefreshFavorite();
			}

			if(SSEnchantTab.Instance != null && SSEnchantTab.Instance.gameObject.activeSelf == true)
			{
				SSEnchantTab.Instance.OnRefreshFavorite();
			}
		}
	}
	
	public void Render(bool bIncludePage = true)
	{
		// Slot i shows stone StartIdx + i. Slots past the end of the filtered list get null, which
		// draws them empty.
		int startIdx = StartIdx;
		int tmpInt = 0;
		for (int i = 0; i < CntPerPage; i++)
		{
			tmpInt = (startIdx + i);
			SpiritStone stone = (m_FilterdStoneList.Count > tmpInt ? m_FilterdStoneList[tmpInt] : null);
			m_StoneContentList[i].Render(stone);
		}
		
		if (bIncludePage) m_PageLabel.text = string.Format("{0} / {1}", CurPage, MaxPage);
	}
	private void OnClickPrevBtn() { OnChangePage(-1); }
	private void OnClickNextBtn() { OnChangePage(1); }
	private void OnChangePage(int diff)
	{
		int prevPage = CurPage;
		// Assigning through the setter clamps the page, so at the first or last page the page
		// stays the same and no animation plays.
		CurPage += diff;
		if (prevPage != CurPage)
		{
			TweenPosition tp = m_ScrollPanel.GetComponent<TweenPosition>();
			TweenAlpha taScrollPanel = m_ScrollPanel.GetComponent<TweenAlpha>();
			float fromXAbs = Mathf.Abs(tp.from.x);
			// The tween's start x takes the sign of diff. The next page (+1) slides in from the
			// positive side and the previous page (-1) from the negative side.
			tp.from.x = fromXAbs * diff;
			tp.Play(true);
			tp.Reset();
			taScrollPanel.Play(true);
			taScrollPanel.Reset();
		}
	}
	
	public void LoadFromInven(bool bResetPage = true)
	{
		// Clear also detaches every inventory stone from its slot before the new snapshot is
		// taken.
		Clear();
		m_CachedStoneList = new List<SpiritStone>(Singleton<SpiritStoneInventory>.Instance.SpiritStones.Values);
		
		// Reapplies the remembered filter category to the new snapshot.
		RefreshFilter(bResetPage);
		RefreshStoneCnt();
		IsLoaded = true;
	}
	
	public void RefreshStoneCnt()
	{
		m_StoneCntLabel.text = Singleton<SpiritStoneInventory>.Instance.SpiritStoneCntStr;
	}

	public void CheckUsingSlotAndFavorite(bool bRefresh = false, System.Func<SpiritStone, bool> secondFunc = null, bool bSortListAfterRefresh = true)
	{
		if(bSortListAfterRefresh == true)
		{
			// Immediate apply is switched off while the flags change and switched back on after
			// the sort, which also resets to page 1 and skips OnSortFunc.
			SpiritStoneListUIContentData.IsImmediatelyApply = false;
		}
		m_CachedStoneList.ForEach(c =>
		                          {
			c.SSListRenderData.IsDeployed = (c.CardInfo != null);
			c.SSListRenderData.IsUsed = false;
			if ((c.SSListRenderData.IsUsed == false) || bRefresh == true)
			{
				// A stone counts as used if it is a favorite or deployed, meaning it has CardInfo.
				// Only when it is not used yet can secondFunc mark it as used.
				c.SSListRenderData.IsUsed = (c.Favorite == true) || c.SSListRenderData.IsDeployed;
			}

			if (c.SSListRenderData.IsUsed == false && secondFunc != null)
			{
				c.SSListRenderData.IsUsed = secondFunc(c);
			}			
		                          });
		
		if(bSortListAfterRefresh == true)
		{
			SortList(false, true);
			SpiritStoneListUIContentData.IsImmediatelyApply = true;
		}
	}
	
	public void CheckSelectedAndFavorite(System.Func<SpiritStone, bool> secondFunc = null)
	{
		m_CachedStoneList.ForEach(c =>
		                          {
			
			c.SSListRenderData.IsDeployed = (c.CardInfo != null);
			// A stone counts as used if it is deployed, a favorite, or has a nonzero SelectNum;
			// secondFunc is asked only about the rest.
			c.SSListRenderData.IsUsed = (c.SSListRenderData.IsDeployed == true || c.Favorite == true || (c.SSListRenderData.SelectNum != 0));
			if (c.SSListRenderData.IsUsed == false && secondFunc != null)
			{
				c.SSListRenderData.IsUsed = secondFunc(c);
			}
		                          });
	}
	
	private eChElement m_CallerElement = eChElement.nothing;
	public void CheckEnchantableAndEquipable(bool bRefresh = false, InvenCard cardInfo = null, int? slotIdx = null)
	{
		m_CallerElement = eChElement.nothing;
		if (cardInfo == null)
		{
			m_CallerElement = eChElement.nothing;
		}
		else
		{
			// Keeps the current category in the static field, then forces ELEMENT sorting and
			// checks the All filter for the card view.
			m_PrevSortCategory = m_SortCategory;
			m_SortCategory = eSortCategory.ELEMENT;
			m_AllFilterBtn.isChecked = true;
			RefreshSortCategoryBtn();
			
			// slotIdx must have a value whenever cardInfo is given, because .Value throws on null.
			// The element used is Ch_Elements[slotIdx + 1]; when that index is past the end, no
			// element is used.
			int _slotIdx = slotIdx.Value;
			if (cardInfo.CharInfo.Ch_Elements.Count <= _slotIdx + 1)
			{
				m_CallerElement = eChElement.nothing;
			}
			else
			{
				m_CallerElement = cardInfo.CharInfo.Ch_Elements[_slotIdx + 1];
			}
		}
		
		m_CachedStoneList.ForEach(c =>
		  {
			if (cardInfo == null)
			{
				c.SSListRenderData.IsDeployed = (c.CardInfo != null);
				c.SSListRenderData.IsUsed = false;
			}
			else
			{
				c.SSListRenderData.IsDeployed = (c.CardInfo != null);
				c.SSListRenderData.IsUsed = c.SSListRenderData.IsDeployed;
				
				if (c.SSListRenderData.IsUsed == false)
				{
					// With a caller element, a stone that is not deployed is marked used when its
					// element differs. For example, with a fire slot, wind stones are marked and
					// fire stones are not.
					c.SSListRenderData.IsUsed = (m_CallerElement != eChElement.nothing && m_CallerElement != c.ItemInfo.It_Element);
				}
			}
		});
		
		// bRefresh decides whether the page resets to 1 or the current page is kept and redrawn.
		SortList(false, bRefresh);
	}
	
	private int Compare(int a, int b)
	{
		if (a == b) return 0;
		
		// Larger values come first, so every key sorts high to low. For example, Compare(5, 3) =
		// -1 puts 5 ahead of 3.
		return a > b ? -1 : 1;
	}
	
	private int Compare(int[] a, int[] b)
	{
		// Compares key by key, and the first difference decides. It walks a.Length, so both arrays
		// need the same number of keys.
		for (int i = 0; i < a.Length; ++i)
		{
			int result = Compare(a[i], b[i]);
			if (result != 0) return result;
		}
		
		return 0;
	}
	
	private int SortyBySloteElement(SpiritStone a, SpiritStone b)
	{
		// When m_CallerElement equals zero, this key puts no order on the stones. Otherwise stones
		// that match the slot element come first, scoring 1 against 0.
		if (m_CallerElement == 0)
			return 0;
		
		return Compare(a.ItemInfo.It_Element == m_CallerElement ? 1 : 0, b.ItemInfo.It_Element == m_CallerElement ? 1 : 0);
	}
	
	private int SortByID(SpiritStone a, SpiritStone b) {
		return Compare(a.ID, b.ID);
	}
	
	private int SortByHandle(SpiritStone a, SpiritStone b)
	{
		// The last tie-break: the larger Handle comes first.
		return (a.Handle > b.Handle ? -1 : 1);
	}
	
	private int SortByValue(SpiritStone a, SpiritStone b) {
		// Keys in order: value, element, level, ID. Full ties fall back to handle order.
		int[] arrA = new int[] { a.ItemInfo.It_Value, (int)a.ItemInfo.It_Element, a.Lv, a.ID };
		int[] arrB = new int[] { b.ItemInfo.It_Value, (int)b.ItemInfo.It_Element, b.Lv, b.ID };
		int result = Compare(arrA, arrB);
		return (result == 0 ? SortByHandle(a, b) : result);
	}
	
	private int SortByGrade(SpiritStone a, SpiritStone b) {
		// Rarity comes first, then the same keys as the value sort.
		int[] arrA = new int[] { a.ItemInfo.It_rare, a.ItemInfo.It_Value, (int)a.ItemInfo.It_Element, a.Lv, a.ID };
		int[] arrB = new int[] { b.ItemInfo.It_rare, b.ItemInfo.It_Value, (int)b.ItemInfo.It_Element, b.Lv, b.ID };
		int result = Compare(arrA, arrB);
		return (result == 0 ? SortByHandle(a, b) : result);
	}
	
	private int SortByGet(SpiritStone a, SpiritStone b)
	{
		return SortByHandle(a, b);
	}
	
	private int SortByLv(SpiritStone a, SpiritStone b) {
		int[] arrA = new int[] { a.Lv, a.ItemInfo.It_Value, (int)a.ItemInfo.It_Element, a.ID };
		int[] arrB = new int[] { b.Lv, b.ItemInfo.It_Value, (int)b.ItemInfo.It_Element, b.ID };
		int result = Compare(arrA, arrB);
		return (result == 0 ? SortByHandle(a, b) : result);
	}
	
	private int SortByZodiac(SpiritStone a, SpiritStone b) {
		// A unique item uses the icon word of its base rare item, so it groups with that item's
		// zodiac.
		int[] arrA = new int[] { (a.ItemInfo.IsUnique ? a.ItemInfo.BaseRareItem.It_Icon_word : a.ItemInfo.It_Icon_word), a.ItemInfo.It_Value, (int)a.ItemInfo.It_Element, a.Lv, a.ID };
		int[] arrB = new int[] { (b.ItemInfo.IsUnique ? b.ItemInfo.BaseRareItem.It_Icon_word : b.ItemInfo.It_Icon_word), b.ItemInfo.It_Value, (int)b.ItemInfo.It_Element, b.Lv, b.ID };
		int result = Compare(arrA, arrB);
		return (result == 0 ? SortByHandle(a, b) : result);
	}
	
	private int SortByElement(SpiritStone a, SpiritStone b)
	{
		int result = SortyBySloteElement(a, b);
		if (result == 0)
		{
			// After the slot-element match, stones are ordered by element, value and level, with
			// no ID key before the handle tie-break.
			int[] arrA = new int[] { (int)a.ItemInfo.It_Element, a.ItemInfo.It_Value, a.Lv};
			int[] arrB = new int[] { (int)b.ItemInfo.It_Element, b.ItemInfo.It_Value, b.Lv};
			result = Compare(arrA, arrB);
		}
		
		return (result == 0 ? SortByHandle(a, b) : result);
	}
	
	private void SortList(bool bAfterProcess = true, bool bResetPage = true)
	{
		// The comparisons sort high to low, so LOW simply reverses the sorted list.
		m_FilterdStoneList.Sort(m_SortFuncDic[m_SortCategory]);
		if (m_SortType == eSortType.LOW) 
		{
			m_FilterdStoneList.Reverse();
		}
		
		// OnSortFunc runs only when bAfterProcess is true. The filter paths pass true, and the
		// Check methods pass false.
		if (bAfterProcess && OnSortFunc != null) OnSortFunc(m_SortCategory);
		if (bResetPage) ResetPage(); else RefreshPage();
	}
	
	private void ResetPage()
	{
		CurPage = 1;
	}
	
	private void RefreshPage()
	{
		// Assigning CurPage to itself runs the setter again, which clamps the page to the new
		// MaxPage, updates the buttons and redraws.
		CurPage = CurPage;
	}
	
	private void Clear()
	{
		IsLoaded = false;
		foreach(SpiritStoneListUIContent content in m_StoneContentList)
		{
			content.Render(null);
		}
		
		foreach (SpiritStone stone in Singleton<SpiritStoneInventory>.Instance.SpiritStones.Values)
		{
			stone.SSListRenderData.TargetContent = null;
		}
		m_CachedStoneList.Clear();
		m_FilterdStoneList.Clear();
	}
	
	private void RefreshSortCategoryBtn()
	{
		InitSortDic();
		
		m_SortCategoryBtn.GetComponentInChildren<UILabel>().text = m_SortCategoryStrDic[m_SortCategory];
		
		// The Stars child stands in for a text label and is shown only for VALUE.
		m_SortCategoryBtn.transform.Find("Stars").gameObject.SetActive(m_SortCategory == eSortCategory.VALUE);
	}
	
	private void RefreshSortTypeBtn()
	{
		m_SortTypeBtnHighLowIcon.spriteName = m_SortTypeBtnSprDic[m_SortType];
	}
	
	private void OnClickContent(GameObject obj)
	{
		if(OnClickContentFunc != null) 
		{
			OnClickContentFunc(obj.GetComponent<SpiritStoneListUIContent>());
			
			if(SingletonBehaviour<TutorialManager>.Instance.IsTriggerState(TutorialManager.TutoState.Temp) == true)
			{
				SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
			}
		}
	}
	
	private void OnLongPressContent(GameObject obj) 
	{
		if(SingletonBehaviour<TutorialManager>.Instance.IsTriggerState(TutorialManager.TutoState.Temp) == true)
		{
			return;
		}
		
		StoneInfoPopup.OpenStoneInfo(obj.GetComponent<SpiritStoneListUIContent>().StoneInfo);
	}
	
	private void OnClickSortOptionBtn(GameObject btnObj)
	{
		// The button's object name must exactly match an eSortCategory name, or Enum.Parse throws.
		m_SortCategory = (eSortCategory)System.Enum.Parse(typeof(eSortCategory), btnObj.name);
		m_PrevSortCategory = m_SortCategory;
		OnClickSortOptionCloseBtn();
		RefreshSortCategoryBtn();
		SortList();
	}
	
	private void OnClickSortOptionCloseBtn()
	{
		m_SortOptionListObj.SetActive(false);
	}
	
	private void OnClickSortCategoryBtn()
	{
		m_SortOptionListObj.SetActive(true);
		UIButtonMessage[] sortBtns = m_SortOptionListObj.GetComponentsInChildren<UIButtonMessage>();
		foreach(UIButtonMessage sortBtn in sortBtns)
		{
			if (sortBtn.name == "CloseBtn") continue;
			// Highlights the option whose button name matches the current category and resets the
			// others to white. The close button is skipped.
			bool isSelected = (m_SortCategory.ToString() == sortBtn.name);
			sortBtn.transform.Find("OnCtrls").gameObject.SetActive(isSelected);
			GameObject labelObj = sortBtn.transform.Find("Label").gameObject;
			UIWidget[] labelWidgets = labelObj.GetComponentsInChildren<UIWidget>();
			foreach(UIWidget labelWidget in labelWidgets)
			{
				labelWidget.color = (isSelected ? m_SelectedCategoryColor : Color.white);
			}
		}
	}
	
	private void OnClickSortTypeBtn()
	{
		// Negating the value flips HIGH (1) to LOW (-1) and back, so a press always toggles the
		// order.
		m_SortType = (eSortType)(-1 * (int)m_SortType);
		m_PrevSortType = m_SortType;
		RefreshSortTypeBtn();
		SortList();
	}
	
	private void OnActivateAllFilterBtn(bool isChecked)
	{
		// Filter callbacks act only on the check event. The unchecked event of the previous button
		// is ignored.
		if (isChecked) FilterChElement(null);
	}
	
	private void OnActivateFireFilterBtn(bool isChecked)
	{
		if (isChecked) FilterChElement(eChElement.fire);
	}
	
	private void OnActivateWindFilterBtn(bool isChecked)
	{
		if (isChecked) FilterChElement(eChElement.wind);
	}
	
	private void OnActivateElectricFilterBtn(bool isChecked)
	{
		if (isChecked) FilterChElement(eChElement.electric);
	}
	
	private void OnActivateLightFilterBtn(bool isChecked)
	{
		if (isChecked) FilterChElement(eChElement.light);
	}
	
	private void OnActivateDarknessFilterBtn(bool isChecked)
	{
		if (isChecked) FilterChElement(eChElement.darkness);
	}
	
	private void OnActivateMnFilterBtn(bool isChecked) { OnActivateMnFilterBtn(isChecked, true); }
	private void OnActivateMnFilterBtn(bool isChecked, bool bResetPage)
	{
		if (isChecked)
		{
			// The MN filter keeps only deployed stones, those with CardInfo, which the element
			// filters leave out.
			CurFilterCategory = eFilterCategory.MN;
			m_FilterdStoneList.Clear();
			foreach(SpiritStone stone in m_CachedStoneList)
			{
				if (stone.CardInfo != null)
				{
					m_FilterdStoneList.Add(stone);
				}
			}
			
			SortList(true, bResetPage);
		}
	}
	
	public void FilterChElement(eChElement? element, bool bResetPage = true)
	{
		// Any element outside the five handled cases leaves CurFilterCategory unchanged, though
		// the stones are still filtered by that element.
		if (element == null) CurFilterCategory = eFilterCategory.All;
		else 
		{
			switch(element.Value)
			{
			case eChElement.fire:
				CurFilterCategory = eFilterCategory.Fire;
				break;
			case eChElement.wind:
				CurFilterCategory = eFilterCategory.Wind;
				break;
			case eChElement.electric:
				CurFilterCategory = eFilterCategory.Electric;
				break;
			case eChElement.light:
				CurFilterCategory = eFilterCategory.Light;
				break;
			case eChElement.darkness:
				CurFilterCategory = eFilterCategory.Darkness;
				break;
			}
		}
		
		m_FilterdStoneList.Clear();
		foreach(SpiritStone stone in m_CachedStoneList)
		{
			// The All and element filters list only stones with no CardInfo. For example, a
			// deployed fire stone never appears under Fire.
			if (stone.CardInfo == null)
			{
				if (element != null && stone.ItemInfo.It_Element != element.Value) continue;
				m_FilterdStoneList.Add(stone);
			}
		}
		
		SortList(true, bResetPage);
	}
	
	private void RefreshFilter(bool bResetPage = true)
	{
		eChElement? element = null;
		// Turns the remembered category back into an element for a reload. MN goes through its own
		// path instead.
		switch(CurFilterCategory)
		{
		case eFilterCategory.All:
			element = null;
			break;
		case eFilterCategory.Fire:
			element = eChElement.fire;
			break;
		case eFilterCategory.Wind:
			element = eChElement.wind;
			break;
		case eFilterCategory.Electric:
			element = eChElement.electric;
			break;
		case eFilterCategory.Light:
			element = eChElement.light;
			break;
		case eFilterCategory.Darkness:
			element = eChElement.darkness;
			break;
		case eFilterCategory.MN:
			OnActivateMnFilterBtn(true, bResetPage);
			return;
		}
		
		FilterChElement(element, bResetPage);
	}
	
	public UICheckbox GetFilterBtn(eFilterCategory category)
	{
		UICheckbox filterBtn = null;
		switch(category)
		{
		case eFilterCategory.All:
			filterBtn = m_AllFilterBtn;
			break;
		case eFilterCategory.Fire:
			filterBtn = m_FireFilterBtn;
			break;
		case eFilterCategory.Wind:
			filterBtn = m_WindFilterBtn;
			break;
		case eFilterCategory.Electric:
			filterBtn = m_ElectricFilterBtn;
			break;
		case eFilterCategory.Light:
			filterBtn = m_LightFilterBtn;
			break;
		case eFilterCategory.Darkness:
			filterBtn = m_DarknessFilterBtn;
			break;
		case eFilterCategory.MN:
			filterBtn = m_MnFilterBtn;
			break;
		}
		
		return filterBtn;
	}
	
	public void CheckFilterBtn(eFilterCategory category)
	{
		GetFilterBtn(category).isChecked = true;
	}
	
	public void SetEnableFilterBtn(bool bEnable, params eFilterCategory[] categories)
	{
		System.Array enums = System.Enum.GetValues(typeof(eFilterCategory));
		foreach(eFilterCategory category in enums)
		{
			// Each category named in the list gets bEnable, and every other category gets the
			// opposite value.
			bool tmpBool = !bEnable;
			foreach(eFilterCategory categoryInParam in categories)
			{
				if (category == categoryInParam) 
				{
					tmpBool = bEnable;
					break;
				}
			}
			
			GetFilterBtn(category).GetComponent<UIButton>().isEnabled = tmpBool;
		}
	}
	
	public void SetAllEnableFilterBtn(bool bEnable)
	{
		// With no categories listed, every button gets !(!bEnable), which is bEnable. Passing true
		// therefore enables all of them.
		SetEnableFilterBtn(!bEnable);
	}
	
	public void UncheckAll()
	{
		// Resets the flags on the cached stones only; nothing is redrawn here.
		m_CachedStoneList.ForEach(c => {
			c.SSListRenderData.SelectNum = 0;
			c.SSListRenderData.IsUsed = false;
			c.SSListRenderData.IsDeployed = false;
		});
	}
	
	public void ForEach(System.Action<SpiritStoneListUIContentData> doFunc)
	{
		// Gives each cached stone's render data to doFunc, in cached order rather than filtered
		// order.
		m_CachedStoneList.ForEach(c => doFunc(c.SSListRenderData));
	}
}

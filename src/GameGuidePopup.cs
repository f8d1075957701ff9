/*
 * Drives a game-guide popup with a menu page, a guide page of entries for one category, a strip of
 * category buttons and an overlay info page. Each entry is built by instantiating a prefab named
 * after a GameGuide row's GG_Type from DBManager's GameGuideList. SetCategory is the hub: menu
 * clicks, the prev/next buttons and the GG_ components, which are handed this popup, all feed
 * category numbers into it, and CurCategory records the last one shown. Guide atlases load in the
 * background from numbered asset bundles starting in Awake, are found by sprite name through
 * GetAtlas, and are released in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GameGuidePopup : MonoBehaviour
{
    /// <summary>
    /// Categories at or above this value never become buttons in SetCategoryBtns; ShowInfoPage has
    /// no such limit.
    /// </summary>
    public const int c_nStartInfoCategory = 1000000;
    /// <summary>
    /// Total width split evenly among the category buttons: with 4 buttons each slot is 250.
    /// </summary>
    public const float c_fTotalBtnsWidth = 1000;
    
    private Transform m_transform = null;

    public Transform ParentMenu;
    public Transform ParentGuide;
    public Transform ParentGuideBtns;
    public Transform ParentGuideObjects;
    public Transform ParentGuideInfo;
    public Transform ParentGuideInfoObjects;
    public Transform ParentPrevBtn;
    public Transform ParentNextBtn;

    /// <summary>
    /// Starts at 0, so a request for category 0 is ignored until another category has been shown.
    /// </summary>
    private int CurCategory;
    private int InfoCategory;

    /// <summary>
    /// Filled as each bundle finishes loading, so order follows completion rather than file index.
    /// </summary>
    private List<UIAtlas> AtlasList = new List<UIAtlas>();
    private List<AssetBundle> AssetBundleList = new List<AssetBundle>();

    void Awake()
    {
        // This only starts loading, so GetAtlas can return null until the matching bundle has
        // finished.
        LoadAtlas();
        CurCategory = 0;
    }

    void OnDestroy()
    {
        UnloadAtlas();
    }

	// Use this for initialization
	void Start () 
    {
        // Only the guide panel is hidden; the menu keeps its scene state.
        SetMenuPage();
	}

    void SetMenuPage()
    {
        ParentGuide.gameObject.SetActive(false);
    }

    public void SetCategory(int nCategory)
    {
        // Repeating the current category does not rebuild the page.
        if (CurCategory == nCategory)
            return;

        ParentMenu.gameObject.SetActive(false);
        ParentGuide.gameObject.SetActive(true);

        // Destroy takes effect at end of frame, so the new entries coexist with the old ones for
        // the rest of this frame.
        foreach (Transform tr in ParentGuideObjects)
		{
			// 자식들을 삭제한다
			GameObject.Destroy(tr.gameObject);
		}

        // One entry per row of this exact category, in table order; button rows are skipped
        // because they live in the button strip.
        for (int i = 0; i < SingletonBehaviour<DBManager>.Instance.GameGuideList.Count; i++)
        {
            GameGuide tableData = SingletonBehaviour<DBManager>.Instance.GameGuideList[i];
            if (tableData.GG_Type == eGG_Type.CATEGORYBTN)
                continue;

            if (tableData.GG_Category == nCategory)
            {
                AddGuidePageObject(this, tableData);
            }
        }

        // Must run before CurCategory is updated, since SetCategoryBtns compares the new category
        // with the previous one.
        SetCategoryBtns(nCategory);
        EnableCategoryBtn(nCategory);

        // An arrow shows only if a row exists exactly one below or above, e.g. from 20003 the
        // lookups are 20002 and 20004.
        ParentPrevBtn.gameObject.SetActive(GetGameGuideData(nCategory - 1) != null);
        ParentNextBtn.gameObject.SetActive(GetGameGuideData(nCategory + 1) != null);

        CurCategory = nCategory;
    }

    void AddGuidePageObject(GameGuidePopup Popup, GameGuide GameGuideData)
    {
        // For example, a CATEGORYBTN row loads Prefab/Main/GameGuide/GG_CATEGORYBTN.
        GameObject SubId = NGUITools.AddChild(ParentGuideObjects.gameObject,
                                              Resources.Load(string.Format("Prefab/Main/GameGuide/GG_{0}",
                                                                           GameGuideData.GG_Type.ToString())) as GameObject);
        SubId.GetComponent<GG_Base>().SetGameGuideObject(Popup, GameGuideData);
    }

    void SetCategoryBtns(int nCategory)
    {
        // Categories are grouped by value / 10000: 20003 and 20005 both give 2, so no buttons are
        // built; only a group change builds them.
        if (CurCategory / 10000 == nCategory / 10000)
            return;

        List<GameGuide> BtnList = new List<GameGuide>();
        int attr = nCategory / 10000;

        for (int i = 0; i < SingletonBehaviour<DBManager>.Instance.GameGuideList.Count; i++)
        {
            GameGuide tableData = SingletonBehaviour<DBManager>.Instance.GameGuideList[i];
            // Keeps the same group's CATEGORYBTN rows below c_nStartInfoCategory, in table order,
            // which becomes left-to-right order.
            if (tableData.GG_Category >= c_nStartInfoCategory)
                continue;
            if(tableData.GG_Type != eGG_Type.CATEGORYBTN)
                continue;

            int attrTable = tableData.GG_Category / 10000;
            if (attr != attrTable)
                continue;

            BtnList.Add(tableData);
        }

        // Each button is sized to one slot and placed one slot right of the previous, starting
        // from the offset UIUtil returns for a centred row.
        float GapWidth = c_fTotalBtnsWidth / BtnList.Count;
        float StartPosX = UIUtil.GetFirstPositionByCenterAlign(0, GapWidth, BtnList.Count);

        for (int i = 0; i < BtnList.Count; i++)
        {
            GameGuide tableData = BtnList[i];
            GameObject Btn = NGUITools.AddChild(ParentGuideBtns.gameObject, Resources.Load(string.Format("Prefab/Main/GameGuide/GG_{0}", tableData.GG_Type.ToString())) as GameObject);
            Btn.GetComponent<GG_CATEGORYBTN>().SetGameGuideObject(this, tableData);
            Btn.GetComponent<GG_CATEGORYBTN>().SetCategoryBtn(GapWidth);
            Btn.transform.localPosition = Vector3.right * (StartPosX + GapWidth * i);
        }

        BtnList.Clear();
        BtnList = null;
    }

    void EnableCategoryBtn(int nCategory)
    {
        // Enables only the button whose CategoryValue matches and disables the rest; children
        // without GG_CATEGORYBTN are skipped.
        foreach (Transform tr in ParentGuideBtns.transform)
        {
            GG_CATEGORYBTN CategoryBtn = tr.GetComponent<GG_CATEGORYBTN>();
            if (CategoryBtn != null)
            {
                if (CategoryBtn.CategoryValue == nCategory)
                    CategoryBtn.EnableBtn();
                else
                    CategoryBtn.DisableBtn();
            }
        }
    }

    public void ShowInfoPage(bool bShow, int nCategory)
    {
        // Hiding keeps the existing entries; they are rebuilt only when the page is shown again.
        ParentGuideInfo.gameObject.SetActive(bShow);

        if (bShow)
        {
            foreach (Transform tr in ParentGuideInfoObjects)
            {
                GameObject.Destroy(tr.gameObject);
            }

            // Unlike SetCategory, every row of the category is added, with no type filter.
            for (int i = 0; i < SingletonBehaviour<DBManager>.Instance.GameGuideList.Count; i++)
            {
                GameGuide tableData = SingletonBehaviour<DBManager>.Instance.GameGuideList[i];
                if (tableData.GG_Category == nCategory)
                {
                    AddGuideInfoPageObject(this, tableData);
                }
            }
        }
    }

    void AddGuideInfoPageObject(GameGuidePopup Popup, GameGuide GameGuideData)
    {
        GameObject SubId = NGUITools.AddChild(ParentGuideInfoObjects.gameObject,
                                              Resources.Load(string.Format("Prefab/Main/GameGuide/GG_{0}",
                                                                           GameGuideData.GG_Type.ToString())) as GameObject);
        SubId.GetComponent<GG_Base>().SetGameGuideObject(Popup, GameGuideData);
    }

    public void SetInfo(int nCategory)
    {
        InfoCategory = nCategory;
    }

    void MenuBtnClick(GameObject ClickObject)
    {
        // The clicked object's name must be the category number; int.Parse throws on any other
        // name.
        int category = int.Parse(ClickObject.name);
        SetCategory(category);
    }

    void InfoClick()
    {
        ShowInfoPage(true, InfoCategory);
    }

    void InfoBGClick()
    {
        ShowInfoPage(false, InfoCategory);
    }

    #region PageButton
    void PrevPageBtnClick()
    {
        SetCategory(CurCategory - 1);
    }

    void NextPageBtnClick()
    {
        SetCategory(CurCategory + 1);
    }
    #endregion

    GameGuide GetGameGuideData(int nCategory)
    { 
        for (int i = 0; i < SingletonBehaviour<DBManager>.Instance.GameGuideList.Count; i++)
        {
            GameGuide tableData = SingletonBehaviour<DBManager>.Instance.GameGuideList[i];
            if (tableData.GG_Category == nCategory)
                return tableData;
        }

        return null;
    }

    #region Atlas
    /// <summary>
    /// Returns the first loaded atlas holding the sprite, or null.
    /// </summary>
    public UIAtlas GetAtlas(string spritename)
    {
        for (int i = 0; i < AtlasList.Count; ++i)
        {
            UIAtlas atlas = AtlasList[i];
            if (atlas.GetSprite(spritename) != null)
            {
                return atlas;
            }
        }
        return null;
    }

    void LoadAtlas()
    {
        UnloadAtlas();

        StartCoroutine(LoadAtlasCoroutine());
    }

    IEnumerator LoadAtlasCoroutine()
    {
        // Tries GameGuideAtlas1, GameGuideAtlas2 and so on, stopping at the first index that is
        // neither cached nor a patch file.
        int nIndex = 1;
        while(true)
        {
            string FileName = string.Format("GameGuideAtlas{0}", nIndex);

            if (!SingletonBehaviour<AssetBundleManager>.Instance.HasAssetBundleBytes(FileName))
            {
                if (!Singleton<ResourceDownLoadManager>.Instance.IsPatchFile(FileName))
                    break;

                // Not cached: a persistent download object is created and the loop moves on
                // without waiting; EndAtlasDownLoad loads the bundle afterwards.
                GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", FileName));
                DontDestroyOnLoad(DownLoadObject);
                Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, FileName, EndAtlasDownLoad);
            }
            else
            {
                // Cached bundles load one at a time before the next index is tried.
                yield return StartCoroutine(LoadAtlasAssetBundle(FileName));
            }

            ++nIndex;
        }
    }

    void EndAtlasDownLoad(string filename)
    {
        StartCoroutine(LoadAtlasAssetBundle(filename));
    }

    IEnumerator LoadAtlasAssetBundle(string filename)
    {
        var bytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(filename);
        AssetBundleCreateRequest assetReq = AssetBundle.CreateFromMemory(bytes);

        // If the bundle cannot be created, nothing is added and nothing is retried.
        while (!assetReq.isDone)
        {
            yield return null;
        }

        if(assetReq.assetBundle == null)
            yield break;

        // An empty known hash skips the MD5 check.
        string strHashValue = Util.GetMD5Value(bytes);
        string strResourceHash = Singleton<ResourceDownLoadManager>.Instance.GetFileHashValue(filename);
        if (!string.IsNullOrEmpty(strResourceHash) && strResourceHash != strHashValue)
        {
            // On mismatch the file is downloaded again, which routes back here through
            // EndAtlasDownLoad.
            assetReq.assetBundle.Unload(true);
            assetReq = null;

            GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", filename));
            DontDestroyOnLoad(DownLoadObject);
            Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, filename, EndAtlasDownLoad);
        }
        else
        {
            // Kept even without a main asset, so UnloadAtlas still unloads it.
            AssetBundleList.Add(assetReq.assetBundle);
            UnityEngine.Object mainAsset = assetReq.assetBundle.mainAsset;
            if (mainAsset != null)
            {
                UIAtlas atlas = ((GameObject)mainAsset).GetComponent<UIAtlas>();
                atlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
                AtlasList.Add(atlas);
            }

            yield return null;
        }
    }

    void UnloadAtlas()
    {
        if (AtlasList != null)
        {
            for (int i = 0; i < AtlasList.Count; ++i)
            {
                UIAtlas atlas = AtlasList[i];
                atlas.alphaMap = null;
                atlas.spriteMaterial.mainTexture = null;
                atlas.spriteMaterial = null;
            }

            AtlasList.Clear();
        }

        if(AssetBundleList != null)
        {
            for(int i = 0; i < AssetBundleList.Count; ++i)
            {
                // Unload(true) also destroys objects loaded from each bundle.
                AssetBundleList[i].Unload(true);
            }

            AssetBundleList.Clear();
        }
    }
    #endregion

    void CloseBtnClick()
    {
        // Triggers OnDestroy, which unloads the atlases.
        Destroy(gameObject);
    }
}

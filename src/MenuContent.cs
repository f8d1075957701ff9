/*
 * Sets up one content button's lock state and its visible group. init takes the caller's lock
 * flag, forces a lock for some content below a home level and shows the lock object to match. It
 * then shows only the UnlockGroup child named Group plus the content type.
 */
using UnityEngine;
using System.Collections;

public class MenuContent : MonoBehaviour {
	
	public GameObject lockObj;
	public GameObject UnlockGroup;
	
	public GameObject GroupNormal;
	public GameObject GroupSpecial;
    public GameObject GroupStory;
    public GameObject GroupLeague;
    public GameObject GroupColosseum;

    public bool isLock = false;
    public eCONTENT ContentType { get; private set; }

    void Start() {}
	
	public void init(bool bLock, eCONTENT content) {
		isLock = bLock;
        this.ContentType = content;

        bool bHaveRankCondition = false;
        int userHomeLv = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv;
        // Home-level gates are COLOSSEUM 8, PVP 10 and SPECIAL 5. For example, level 7 locks
        // COLOSSEUM whatever bLock was, while at level 8 bLock alone decides.
        if (content == eCONTENT.COLOSSEUM && userHomeLv < 8) {
            this.isLock = true;
            bHaveRankCondition = true;

        } else if (content == eCONTENT.PVP && userHomeLv < 10 ) {
            this.isLock = true;
            bHaveRankCondition = true;

        } else if (content == eCONTENT.SPECIAL && userHomeLv < 5 ) {
            this.isLock = true;
            bHaveRankCondition = true;
        }
        lockObj.SetActive(isLock);

        string strRoot = string.Format("Group{0}", content.ToString());
        GameObject root = UnlockGroup.transform.Find(strRoot).gameObject;

		for ( int i = 0; i < UnlockGroup.transform.GetChildCount(); i++ ) {
			GameObject obj = UnlockGroup.transform.GetChild(i).gameObject;
			if ( obj == root ) {
				obj.SetActive(true);
			} else {
				obj.SetActive(false);
			}
		}		
        // The Lock and UnLock children follow only the home-level gate, not bLock.
        SetShowLockByRank(strRoot, bHaveRankCondition);
    }

	IEnumerator StartLeagueEffectRoutine() {
		yield return null;
	}

	void SetShowLockByRank(string childName, bool bLock) {
		GameObject root = UnlockGroup.transform.Find(childName).gameObject;
		root.transform.Find("Lock").gameObject.SetActive(bLock);
		root.transform.Find("UnLock").gameObject.SetActive(!bLock);
	}
}

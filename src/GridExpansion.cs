/*
 * Slides the child list rows between two positions. init moves every UIDragPanelContents child to
 * x = 660, keeping y and z. setOpen and setClose play each child's TweenPosition forward or
 * backward. Every such child must carry a TweenPosition.
 */
using UnityEngine;

public class GridExpansion : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void init(){
        UIDragPanelContents[] items = this.gameObject.GetComponentsInChildren<UIDragPanelContents>();
        for(int i = 0; i < items.Length; i++){
            float y = items[i].gameObject.transform.localPosition.y;
            float z = items[i].gameObject.transform.localPosition.z;
            items[i].gameObject.transform.localPosition = new Vector3(660f, y, z);
        }
    }
    public void setOpen(){
        opens(true);
    }
    private void opens(bool forward){
        UIDragPanelContents[] items = this.gameObject.GetComponentsInChildren<UIDragPanelContents>();
        foreach( UIDragPanelContents item in items){
            TweenPosition tween = item.GetComponent<TweenPosition>();
	        tween.Play(forward);
	        tween.Reset();
        }
	    
    }
    public void setClose(){
        opens(false);
    }
}

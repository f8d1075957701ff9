/*
 * Slides a menu character in and out with its TweenPosition. Start plays it forward unless
 * IsForbidAppearMotion is already set, and setOpen and setClose play it forward or in reverse.
 */
using UnityEngine;

public class MenuCharacter : MonoBehaviour {
    private bool m_IsForbidAppearMotion = false;
    public bool IsForbidAppearMotion {
        get { return m_IsForbidAppearMotion; }
        set {
            m_IsForbidAppearMotion = value;
            // Setting true snaps the character to the tween's end position and stops the tween, so
            // it appears in place.
            if (value) {
                TweenPosition tween = GetComponent<TweenPosition>();
                transform.localPosition = tween.to;
                tween.enabled = false;
            }
        }
    }

	void Start() {
        if (!IsForbidAppearMotion) {
            open(true);
        }
	}
	
	public void setOpen() {
		open(true);
	}
	
	public void setClose() {
		open(false);
	}
	
	void open(bool flag) {
		TweenPosition tween = GetComponent<TweenPosition>();
		tween.Play (flag);
		tween.Reset();
	}
}

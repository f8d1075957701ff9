/*
 * Moves a UIPanel's clip rectangle sideways each frame to follow another transform, shifted by a
 * correction amount. When the clip x passes an end position, it turns clipping off and removes
 * itself. Update does nothing until SetAttachTransform supplies the target.
 */
using UnityEngine;

public class CAttachClippingPos : MonoBehaviour {
    #region 멤버변수

    private UIPanel ClippingPanel;
    private Vector4 Cliprange;
    private Transform AttachTransform;
    private float EndPosX;
    private float RevisionX;
    #endregion

    #region 유니티
    private void Awake() {
        ClippingPanel = transform.GetComponent<UIPanel>();
        // Only x of this cached copy is rewritten later, so the other clip values stay as they
        // were at Awake.
        Cliprange = ClippingPanel.clipRange;
    }

	public void SetAttachTransform(Transform _AttachTransform, float _EndPosX, float _RevisionX) {
        AttachTransform = _AttachTransform;
        EndPosX = _EndPosX;
        RevisionX = _RevisionX;
	}
	
	private void Update () {
        if (AttachTransform != null) {

            Cliprange.x = AttachTransform.localPosition.x + RevisionX;
            // Example: target x 90 with RevisionX 20 gives 110, which is past an EndPosX of 100,
            // so following stops.
            if (Cliprange.x > EndPosX) {
                ClippingPanel.clipping = UIDrawCall.Clipping.None;
                ClippingPanel.transform.localPosition = Vector3.back;
                Destroy(this);
                return;
            }
            ClippingPanel.clipRange = Cliprange;
        }
	}

    #endregion
}

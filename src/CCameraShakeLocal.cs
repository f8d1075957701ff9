/*
 * Shakes its own transform around a saved rest position. Each fixed step it jitters local x and y
 * while the intensity decays. When the intensity runs out, the component disables itself and, one
 * frame later, restores the rest position and rotation and runs an optional callback. StartShake,
 * Shake and StraightShake only set the origin and intensity; they do not re-enable the component.
 */
using UnityEngine;
using System.Collections;

public class CCameraShakeLocal : MonoBehaviour {
    #region 멤버변수
    private Vector3 OriginPosition;
    private Quaternion OriginRotation;
    /// <summary>
    /// Whatever the inspector holds is replaced by 112 in Awake.
    /// </summary>
    public float ShakeDecay;
    public float LocalCriticalShake2 = 88.0f;
    public float LocalNormalShake2 = 66.0f;
    private float ShakeIntensity;
    private float DepthZ;
    private bool bCritical;
    private System.Action EndAcitionShake;
    private bool CompoDestory;
    #endregion

    #region 유니티
    private void Awake() {
        OriginPosition = transform.localPosition;
        OriginRotation = transform.localRotation;
        DepthZ = transform.localPosition.z;
        // Example: an intensity of 66 loses 112 × 0.02 = 2.24 per step at a 0.02 s fixed step, so
        // it lasts about 30 steps.
        ShakeDecay = 112.0f;
    }

    private void FixedUpdate() {
        if (ShakeIntensity > 0) {
            // This local hides the field and keeps the z value from before the jitter, so only x
            // and y shake.
            float DepthZ = transform.localPosition.z;
            transform.localPosition = OriginPosition + Random.insideUnitSphere * ShakeIntensity;
            transform.localPosition = Vector3.right * transform.localPosition.x + Vector3.up *  transform.localPosition.y + Vector3.forward * DepthZ;
            transform.localRotation = new Quaternion(
                    OriginRotation.x,
                    OriginRotation.y,
                    OriginRotation.z + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                    OriginRotation.w + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f);
            // Replaces the rotation built above with Quaternion.Euler of its x and y components
            // read as degrees, with z set to zero.
            transform.localRotation = Quaternion.Euler(transform.localRotation.x, transform.localRotation.y, 0.0f);
            ShakeIntensity -= ShakeDecay * Time.fixedDeltaTime;
        }
        else if (ShakeIntensity <= 0) {
            this.enabled = false;
            // Disabling stops further FixedUpdate calls, so the restore coroutine starts once per
            // shake. Coroutines keep running on a disabled component.
            StartCoroutine(BackToOrigin());
        }
    }
    #endregion
    
    #region 멤버컴수
    public void SetEndCameraShakeAction(System.Action EndAction) {
        EndAcitionShake = EndAction;
    }

    private IEnumerator BackToOrigin() {
        yield return null;
        transform.localPosition = OriginPosition;
        transform.localRotation = OriginRotation;
        if (EndAcitionShake != null) {
            EndAcitionShake();
        }

        // Only StartShake sets this flag; Shake leaves it as the last StartShake set it.
        if (CompoDestory) {
            Destroy(this);
        }
    }
    
    public void StartShake(float fShake, bool bDestroy = false) {
        OriginPosition = transform.localPosition;
        OriginRotation = transform.localRotation;
        ShakeIntensity = fShake;
        CompoDestory = bDestroy;
    }

    public void Shake(bool IsCritical) {
        OriginPosition = transform.localPosition;
        OriginRotation = transform.localRotation;
        ShakeIntensity = IsCritical ? LocalCriticalShake2 : LocalNormalShake2;
    }

    /// <summary>
    /// While a shake is running, only the intensity changes, so the rest position captured at its
    /// start is kept. Otherwise the current pose becomes the new origin.
    /// </summary>
    public void StraightShake(float fShake) {
        if (this.enabled == true) {
            ShakeIntensity = fShake;
        }
        else {
            OriginPosition = transform.localPosition;
            OriginRotation = transform.localRotation;
            ShakeIntensity = fShake;
        }
    }
    #endregion
}

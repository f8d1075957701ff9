/*
 * Shows a shot ball effect and holds its rotation. Each play method sets m_BallQua and enables
 * this component. Update then reapplies that rotation to ParentBallShoot every frame and forces
 * the object and effect sprite visible. StopBallShootEffect hides them and disables the component,
 * which stops Update; Awake calls it, so the effect starts hidden.
 */
using System;
using System.Linq;

using UnityEngine;
using Random = UnityEngine.Random;

public class CBallShootEffect : MonoBehaviour
{
    public GameObject ParentBallShoot;
    public UISprite SprBallEffect;

    private User m_ShootUser;

    private Transform m_transform;
    private TweenPosition TwPosBall;
    private GameObject BallShootEffectObject;

    private float m_fDepthZ;

    private Quaternion m_BallQua;

    void Awake()
    {
        m_transform = transform;
        TwPosBall = ParentBallShoot.GetComponent<TweenPosition>();

        BallShootEffectObject = gameObject;
        // The starting z depth is stored here.
        m_fDepthZ = transform.localPosition.z;

        StopBallShootEffect();
    }

    void Update()
    {
        BallShootEffectObject.SetActive(true);
        SprBallEffect.enabled = true;
        ParentBallShoot.transform.localRotation = m_BallQua;
    }

    public void PlayBallShootEffect(User shootplayer)
    {
        m_ShootUser = shootplayer;

        BallShootEffectObject.SetActive(true);
        //Play Ball Effect - Animtion
        SprBallEffect.enabled = false;

        this.enabled = true;


        //Play Ball Effect - Tween
        Vector3 vTweenDir = TwPosBall.to - TwPosBall.from;
        // Vector3.Angle returns 0 to 180 degrees with no sign, so tweens pointing left or right of
        // up get the same rotation about z. Example: a tween pointing straight right gives 90.
        float fDegree = Vector3.Angle(vTweenDir, GetShootDefaultBallDirection());
        m_BallQua = Quaternion.Euler(Vector3.forward * fDegree);
    }

    public void StopBallShootEffect()
    {
        BallShootEffectObject.SetActive(false);
        SprBallEffect.enabled = false;

        this.enabled = false;

    }

    public void PlayShootEffectMFtoDF()
    {
        BallShootEffectObject.SetActive(true);
        SprBallEffect.enabled = true;

        this.enabled = true;

        m_BallQua = Quaternion.Euler(GetShootEffectRotation());
    }

    private Vector3 GetShootDefaultBallDirection()
    {
        return Vector3.up;
    }

    private Vector3 GetShootEffectRotation()
    {
        // Any shooter other than the UserPlayer gets a 180 degree turn about z. m_ShootUser is set
        // only by PlayBallShootEffect.
        if (m_ShootUser == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            return Vector3.zero;
        }

        return Vector3.forward * 180.0f;
    }
}

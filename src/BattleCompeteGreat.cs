#region

using UnityEngine;

#endregion

/// <summary>
/// 경합 결과가 Great 인 경우 재생하기 위해서 필요한 코드입니다.
/// </summary>
public class BattleCompeteGreat : MonoBehaviour
{
    public GameObject ParentSprAnim; // 스프라이트 이미지가 장착 되는 페이런트.
    public TweenScale TwScaleSprGreat; // 스프라이트 애니메이션.

    // 스프라이트 애니가 켜질때.
    private void OnEnable()
    {
        // Every enable resets the scale tween, so the Great sprite replays each time the object is
        // shown.
        ParentSprAnim.gameObject.SetActive(true);
        TwScaleSprGreat.Reset();
        TwScaleSprGreat.Play(true);
    }

    // 스프라이트 애니가 꺼질때.
    private void OnDisable()
    {
        ParentSprAnim.gameObject.SetActive(false);
    }
}

using UnityEngine;

/// <summary>
/// 골이 터지는 이펙트.
/// </summary>
public class BattleGoalEffectBall : MonoBehaviour
{
    public TweenScale TwScaleOrigin; // 기본 스케일 애니입니다.

    public void StartBallScaleOrigin()
    {
        // Every call restarts the scale tween from its start.
        TwScaleOrigin.enabled = true;
        TwScaleOrigin.Reset();
    }
}

/*
 * Animates one wind streak in a loop. Each cycle it jumps to a random x offset from its placed
 * position, moves left through two chained position tweens while fading in and then out, and
 * starts again when the position list ends. OriginPos is captured once in Awake, so every cycle is
 * measured from the same base position and not from where the last cycle ended.
 */
using UnityEngine;

public class BattleWeatherEffectWindItem : MonoBehaviour {

    public const float c_fMinStartX = -200.0f;
    public const float c_fMaxStartX = 800.0f;
    public const float c_fRevisionX0 = 500.0f;
    public const float c_fRevisionX1 = 1100.0f;
    public const float c_fMinDelay = 0.0f;
    public const float c_fMaxDelay = 1.0f;
    public const float c_fMinSize = 0.2f;
    public const float c_fMaxSize = 0.5f;
    public const float c_fSpeed0 = 0.5f;
    public const float c_fSpeed1 = 0.7f;

    private Transform m_transform;

    public CListTween TwAlphaGroupListTween;
    public TweenAlphaGroup TwAlphaGroup0;
    public TweenAlphaGroup TwAlphaGroup1;

    public CListTween TwPosListTween;
    public TweenPosition TwPos0;
    public TweenPosition TwPos1;

    public UISprite SprTail;

    private Vector3 OriginPos;

    void Awake()
    {
        m_transform = transform;
        OriginPos = m_transform.localPosition;
  
        TwPosListTween.EndListTween = EndTwPosListTween;

        // The random start delay is drawn once here and copied to the first alpha tween, so the
        // fade-in lines up with the first move.
        TwPosListTween.TweenList[0].delay = Random.Range(c_fMinDelay, c_fMaxDelay);

        TwAlphaGroup0.delay = TwPosListTween.TweenList[0].delay;
        
        StartWind();
    }

    public void StartWind()
    {
        float fStartX = Random.Range(c_fMinStartX, c_fMaxStartX);

        // Example: fStartX=300 starts the streak 300 right of OriginPos. The first tween ends at
        // -200 relative to OriginPos after 0.5 s, and the second ends at -1300 after a further 0.7
        // s.
        Vector3 vStartPos = OriginPos + (Vector3.right * fStartX);
        Vector3 vEndPos = vStartPos + Vector3.left * c_fRevisionX0;
        Vector3 vEndPos2 = vEndPos + Vector3.left * c_fRevisionX1;

        m_transform.localPosition = vStartPos;

        TwPos0.from = vStartPos;
        TwPos0.to = vEndPos;
        TwPos0.duration = c_fSpeed0;

        TwPos1.from = vEndPos;
        TwPos1.to = vEndPos2;
        TwPos1.duration = c_fSpeed1; 

        float fSize = Random.Range(c_fMinSize, c_fMaxSize);
        // The check reads the start position, whose y equals OriginPos.y, so streaks placed below
        // y=0 are always drawn twice as large: 0.4 to 1.0 instead of 0.2 to 0.5.
        if (m_transform.localPosition.y < 0.0f)
        {
            fSize *= 2.0f;
        }

        m_transform.localScale = Vector3.one * fSize;

        TwAlphaGroup0.from = 0.0f;
        // Peak alpha equals the scale value, so smaller streaks are also fainter.
        TwAlphaGroup0.to = fSize;
    

        TwAlphaGroup1.from = fSize;
        TwAlphaGroup1.to = 0.0f;

        // Util.IsSuccessProbability(100, 40) decides, again on each cycle, whether the tail is
        // shown.
        SprTail.gameObject.SetActive(Util.IsSuccessProbability(100, 40));

        TwPosListTween.Replay();
        TwAlphaGroupListTween.Replay();
    }

    void EndTwPosListTween(CListTween listtween)
    {
        StartWind();
    }
}

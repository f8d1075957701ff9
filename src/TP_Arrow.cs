/*
 * Places the tutorial arrow and loops its sprite animation with a pause. When the animation
 * reaches its last frame, the sprite is hidden for about half a second, then shown again and the
 * animation is reset. SetPosAndRot must run first, because it caches the SprAnim child that the
 * callback and the coroutine use.
 */
using System.Collections;

public class TP_Arrow : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Seconds the sprite stays hidden between animation loops.
    /// </summary>
    private const float c_fRewindDelay = 0.5f;

    private float fRewindTime = 0.0f;


    private UnityEngine.Transform m_SprAnim;

    public void SetPosAndRot(UnityEngine.Vector3 Position, float fRotZ)
    {
        // Offset 6 units along negative z from the given position; the z rotation sets the arrow's
        // direction in degrees.
        transform.localPosition = UnityEngine.Vector3.back * 6.0f + Position;
        transform.localRotation = UnityEngine.Quaternion.Euler(0.0f, 0.0f, fRotZ);
        m_SprAnim = transform.Find("SprAnim");
        
        UIPauseSpriteAnimation PauseSprAnim = m_SprAnim.GetComponent<UIPauseSpriteAnimation>();
            
        if (null != PauseSprAnim)
        {
            PauseSprAnim.Reset();
            // Registers EndActionLastIndex so that each finished run of the animation starts the
            // rewind coroutine.
            PauseSprAnim.SetActionLastIndex(EndActionLastIndex, null);
        }
       
    }

    void EndActionLastIndex()
    {
        StartCoroutine(RewindSprAnim());
    }

    IEnumerator RewindSprAnim()
    {
        fRewindTime = 0.0f;
        m_SprAnim.GetComponent<UISprite>().enabled = false;

        // One frame passes while the sprite is hidden before the delay starts counting.
        yield return null;

        while(fRewindTime < c_fRewindDelay)
        {
            fRewindTime += UnityEngine.Time.deltaTime;
            yield return null;
        }

        m_SprAnim.GetComponent<UISprite>().enabled = true;
        UIPauseSpriteAnimation PauseSprAnim = m_SprAnim.GetComponent<UIPauseSpriteAnimation>();

        if (null != PauseSprAnim)
        {
            PauseSprAnim.Reset();
        }
    }
}

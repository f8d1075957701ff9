/*
 * Spawns one falling meteor with a random size and start x; it moves along its tween and hides
 * itself when the tween ends.
 */
using UnityEngine;

public class MeteorPerformBehaviour : MonoBehaviour
{
    public static float DefaultDuration = 1.0f;

    void Awake()
    {
        var tween = GetComponent<TweenPosition>();

        tween.onFinished = (_tween) =>
        {
            gameObject.SetActive(false);
        };
    }

    public void Gen()
    {
        var scale = Random.Range(0.1f, 1f);
        transform.localScale = new Vector3(scale, scale, 1.0f);

        var tween = GetComponent<TweenPosition>();
        tween.from.x = Random.Range(0f, 1138f);
        // The horizontal shift equals the vertical travel, so the path runs at 45 degrees.
        tween.to.x = tween.from.x + (tween.to.y - tween.from.y);

        // Smaller meteors move slower: scale 0.5 gives 2 s and scale 0.1 gives 10 s.
        tween.duration = DefaultDuration / scale;

        transform.localPosition = tween.from;
        gameObject.SetActive(true);
        tween.Reset();
        tween.Play(true);
    }
}

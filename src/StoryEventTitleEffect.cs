/*
 * Holds the center tween that StoryEventManager hooks to start the title effect's reverse motion.
 */
using UnityEngine;

public class StoryEventTitleEffect : MonoBehaviour
{
    public TweenPosition CenterTwPos;
}

/*
 * Declares click and long-press handlers whose bodies are empty, so both events do nothing.
 */
using UnityEngine;

public class CheatLoadingAlphaBtn : MonoBehaviour {

	void CheatLoadingAlphaBtnClick()
	{
	}

	void CheatLoadingAlphaBtnLongPress()
	{
	}
}

/*
 * Shows card info text in a bubble and destroys the bubble's object either when the second alpha
 * tween finishes or as soon as the component is disabled.
 */
using UnityEngine;

public class CCardInfoSpeechBubble : MonoBehaviour
{
	public UILabel LabelSpeech;
	public UISprite SprBubble;
	public TweenPosition TwPos;
	public TweenAlpha[] arTwAlpha = new TweenAlpha[2];
	
	public void SetSpeechBubble( string strSpeech )
	{
		LabelSpeech.text = strSpeech;
		
		arTwAlpha[1].onFinished = this.EndOutBubble;
	}

	private void EndOutBubble ( UITweener tween )
	{
		Destroy( this.gameObject );
	}

	private void OnDisable()
	{
		Destroy( this.gameObject );
	}
}

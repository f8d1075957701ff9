/*
 * Fills a battle speech bubble with text, mirrors and tints it depending on whether the user's
 * player is speaking, and grows the bubble sprite for multi-line text. It destroys its own object
 * when the second scale tween finishes. SetSpeechBubble must run before that tween ends, because
 * SetSpeechBubble is what hooks the destroy callback.
 */
using UnityEngine;

public class CBattleSpeechBubble : MonoBehaviour
{
	public UILabel LabelSpeech;
	public UISprite SprBubble;
	public Transform ParentDirection;
	public TweenScale[] arTwScale = new TweenScale[2];
	public TweenAlpha[] arTwAlpha = new TweenAlpha[2];
	private float fFontSize;
	
	public void SetSpeechBubble( bool bUserPlayer, string strSpeech )
	{
		// The label's vertical scale is kept as the line height that is used below to grow the
		// bubble.
		fFontSize = LabelSpeech.transform.localScale.y;
		
		LabelSpeech.text = strSpeech;
		
		if( bUserPlayer == true )
		{
			// A negative x scale on the parent mirrors the whole bubble, so the user's bubble
			// faces the opposite way from the other side's.
			ParentDirection.localScale = new Vector3(-1, 1,1);
			LabelSpeech.color = new Color( (float)((float)(45)/255.0f), ((float)((float)(112)/255.0f)), ((float)((float)(207)/255.0f)) );
		}
		else
		{
			ParentDirection.localScale = new Vector3( 1, 1, 1);
			LabelSpeech.color = new Color( (float)((float)(216.0f)/255.0f), ((float)((float)(102.0f)/255.0f)), ((float)((float)(0.0f)/255.0f)) );
		}
		

		// The label's relative height is taken as its row count; for example, 3 rows at a font
		// scale of 20 add 60 to the sprite's y scale, while a single row leaves the sprite as it
		// is.
		float nRow = LabelSpeech.relativeSize.y;
		if( (int)nRow > 1 )
		{
			SprBubble.transform.localScale = SprBubble.transform.localScale + ( new Vector3( 0.0f, 1.0f, 0.0f ) * nRow * fFontSize );
		}

		// The bubble is destroyed only when the second scale tween finishes, not the first.
		arTwScale[1].onFinished = this.EndOutBubble;
	}

	private void EndOutBubble ( UITweener tween )
	{
		Destroy( this.gameObject );
	}
}

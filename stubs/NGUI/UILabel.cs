// Stands in for NGUI 2.x UILabel: keeps its text, font, effect and line width. Nothing is printed;
// the sizes it reports come from a plain measure: a half-width character is half the font size
// wide, any other a full one (the font size is the transform's y scale, as in NGUI 2.x); color
// tags [RRGGBB] and [-] and the zero-width space of NGUITools.EscapeSymbols take no room; lines
// break at '\n' and, when lineWidth is set, where the next character would pass it.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] int mLineWidth = 0;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;

	public UIFont font { get { return mFont; } set { mFont = value; } }
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int lineWidth { get { return mLineWidth; } set { mLineWidth = value; } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }

	float fontSize { get { return transform.localScale.y; } }
	float lineHeight { get { return fontSize + (mFont != null ? mFont.verticalSpacing : 0); } }

	/// <summary>
	/// The text as printed: without color tags, broken into its lines.
	/// </summary>
	public string processedText { get { return string.Join("\n", Print(mText, true, null)); } }

	/// <summary>
	/// Printed size in font-size units: x is the widest line, y the number of lines.
	/// </summary>
	public override Vector2 relativeSize
	{
		get
		{
			List<float> widths = new List<float>();
			Print(mText, true, widths);
			float width = 0f;
			foreach (float w in widths) width = Mathf.Max(width, w);
			return new Vector2(fontSize > 0f ? width / fontSize : 0f, widths.Count);
		}
	}

	/// <summary>
	/// Where the given text would end if printed by this label: x is the width of its last line,
	/// y the height of the lines up to it.
	/// </summary>
	public Vector2 CalculateEndPos(string text)
	{
		List<float> widths = new List<float>();
		Print(text, true, widths);
		return new Vector2(widths[widths.Count - 1], widths.Count * lineHeight);
	}

	/// <summary>
	/// End of the given line of the text (1 for the first), in the label's parent space. With
	/// ignoreLineWidth the text is measured unbroken.
	/// </summary>
	public Vector2 CalculateLineEndPos(int line = 1, bool ignoreLineWidth = false)
	{
		List<float> widths = new List<float>();
		Print(mText, !ignoreLineWidth, widths);
		int index = Mathf.Clamp(line - 1, 0, widths.Count - 1);
		Vector3 pos = transform.localPosition;
		return new Vector2(pos.x + widths[index], pos.y - index * lineHeight);
	}

	// The printed lines (and their widths in pixels, when asked for).
	List<string> Print(string text, bool wrap, List<float> widths)
	{
		List<string> lines = new List<string>();
		float spacing = mFont != null ? mFont.horizontalSpacing : 0f;
		float width = 0f;
		System.Text.StringBuilder line = new System.Text.StringBuilder();
		foreach (char c in NGUITools.StripSymbols(text ?? ""))
		{
			if (c == '\u200B') continue;
			float w = (c < 0x2E80 || (c >= 0xFF61 && c <= 0xFFDC) ? 0.5f : 1f) * fontSize + spacing;
			if (c == '\n' || (wrap && mLineWidth > 0 && width > 0f && width + w > mLineWidth))
			{
				lines.Add(line.ToString());
				if (widths != null) widths.Add(width);
				line.Length = 0;
				width = 0f;
				if (c == '\n') continue;
			}
			line.Append(c);
			width += w;
		}
		lines.Add(line.ToString());
		if (widths != null) widths.Add(width);
		return lines;
	}
}

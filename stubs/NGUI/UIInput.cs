// Stands in for NGUI 2.x UIInput (as the game had changed it): a text field shown by its label
// (defaultText while empty and not selected). NGUI's input sends it OnSelect when touched and
// OnInput with the typed characters while selected: each passes the validator (0 refuses it) and
// maxChars, backspace deletes, Enter submits (onSubmit) and unselects. onUpdateLabel hears each
// change of the text.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public delegate char Validator(string currentText, char nextChar);
	public delegate void OnSubmit(string inputString);

	public UILabel label;
	public int maxChars = 0;
	public Validator validator;
	public OnSubmit onSubmit;
	public System.Action<string> onUpdateLabel;

	string mText = "";
	string mDefaultText = "";
	bool mSelected = false;

	public string text { get { return mText; } set { mText = value ?? ""; UpdateLabel(); } }
	public string defaultText { get { return mDefaultText; } set { mDefaultText = value ?? ""; UpdateLabel(); } }
	public bool selected { get { return mSelected; } set { if (mSelected != value) { mSelected = value; UpdateLabel(); } } }

	void OnSelect(bool isSelected) { if (enabled) selected = isSelected; }

	void OnInput(string input)
	{
		if (!mSelected || !enabled) return;
		foreach (char c in input)
		{
			if (c == '\b')
			{
				if (mText.Length > 0) mText = mText.Substring(0, mText.Length - 1);
			}
			else if (c == '\r' || c == '\n')
			{
				UpdateLabel();
				if (onSubmit != null) onSubmit(mText);
				selected = false;
				return;
			}
			else if (c >= ' ' && (maxChars <= 0 || mText.Length < maxChars))
			{
				char ch = validator != null ? validator(mText, c) : c;
				if (ch != 0) mText += ch;
			}
		}
		UpdateLabel();
	}

	void UpdateLabel()
	{
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label != null) label.text = (mText.Length == 0 && !mSelected) ? mDefaultText : mText;
		if (onUpdateLabel != null) onUpdateLabel(mText);
	}
}

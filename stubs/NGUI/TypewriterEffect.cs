// Stands in for NGUI 2.x TypewriterEffect (as the game had changed it): while enabled it types its
// label's text, charsPerSecond, longer pauses after '.', '!', '?' and line ends. With AutoSlice the
// text is typed a line at a time, each line replacing the one before; EndAutoSlice tells the last
// line has come. StartEffect tells typing has begun; when done it disables itself.
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;
	public bool AutoSlice = false;

	UILabel mLabel;
	string[] mSlices;
	int mSlice = 0;
	int mOffset = 0;
	float mNextChar = 0f;

	public bool StartEffect { get; private set; }
	public bool EndAutoSlice { get { return mSlices == null || mSlice >= mSlices.Length - 1; } }

	void OnEnable() { mSlices = null; }

	// Takes the label's text at the first frame, so text set just before enabling is typed.
	void Begin()
	{
		mLabel = GetComponent<UILabel>();
		mLabel.enabled = true;
		mSlices = AutoSlice ? mLabel.text.Split('\n') : new string[] { mLabel.text };
		mSlice = 0;
		mOffset = 0;
		mNextChar = Time.time;
		mLabel.text = "";
		StartEffect = true;
	}

	void Update()
	{
		if (mSlices == null) Begin();
		string slice = mSlices[mSlice];
		if (mOffset >= slice.Length)
		{
			if (EndAutoSlice) { enabled = false; return; }
			if (mNextChar > Time.time) return;
			++mSlice;
			mOffset = 0;
			return;
		}
		if (mNextChar > Time.time) return;
		char c = slice[mOffset];
		float delay = 1f / Mathf.Max(1, charsPerSecond);
		if (c == '.' || c == '\n' || c == '!' || c == '?' || mOffset + 1 == slice.Length) delay *= 4f;
		mNextChar = Time.time + delay;
		mLabel.text = slice.Substring(0, ++mOffset);
	}

	/// <summary>
	/// Stops typing and shows the rest of the current text at once.
	/// </summary>
	public void Disablebyforce()
	{
		if (mSlices == null) return;
		mOffset = mSlices[mSlice].Length;
		mLabel.text = mSlices[mSlice];
	}

	/// <summary>
	/// Jumps to the last line of the text.
	/// </summary>
	public void ForceAutoSlice()
	{
		if (mSlices == null) return;
		mSlice = mSlices.Length - 1;
		Disablebyforce();
	}
}

// Stands in for NGUI 2.x UISpriteAnimation (as the game had changed it): flips its sprite through the
// atlas sprites whose names start with namePrefix (in name order), framesPerSecond, looping or
// stopping at the end.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;

	protected UISprite mSprite;
	protected float mDelta = 0f;
	protected int mIndex = 0;
	protected bool mActive = true;
	protected List<string> mSpriteNames = new List<string>();

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }
	public bool loop { get { return mLoop; } set { mLoop = value; } }
	public bool isPlaying { get { return mActive; } }

	protected virtual void Start() { RebuildSpriteList(); }

	protected virtual void Update()
	{
		if (!mActive || mSpriteNames.Count < 2 || !NextFrameDue()) return;
		if (++mIndex >= mSpriteNames.Count)
		{
			mIndex = 0;
			mActive = mLoop;
		}
		if (mActive) ShowFrame();
	}

	/// <summary>
	/// Counts the frame's time; true when the next frame is due.
	/// </summary>
	protected bool NextFrameDue()
	{
		if (mFPS <= 0) return false;
		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		if (mDelta < rate) return false;
		mDelta -= rate;
		return true;
	}

	protected void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UIAtlas.Sprite sp in mSprite.atlas.spriteList)
			if (string.IsNullOrEmpty(mPrefix) || sp.name.StartsWith(mPrefix)) mSpriteNames.Add(sp.name);
		mSpriteNames.Sort(System.StringComparer.Ordinal);
	}

	protected virtual void ShowFrame()
	{
		if (mSprite == null) RebuildSpriteList();
		if (mSprite != null && mIndex >= 0 && mIndex < mSpriteNames.Count) mSprite.spriteName = mSpriteNames[mIndex];
	}

	public virtual void Reset()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		ShowFrame();
	}

	public int GetCurIndex() { return mIndex; }

	public void SetIndex(int nIndex)
	{
		mIndex = nIndex;
		ShowFrame();
	}
}

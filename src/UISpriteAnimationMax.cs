using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Very simple sprite animation. Attach to a sprite and specify a common prefix such as "idle".
/// All sprites with names starting with that prefix will be used, their order following
/// alphabetically.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(UISprite))]
public class UISpriteAnimationMax : MonoBehaviour
{
    [HideInInspector]
    [SerializeField]
    private int mMaxSprites = 0;

	//x, y 로컬라이징이미지 이름이다. 
	[SerializeField][HideInInspector] private bool mIsLocalizeImage = false;
	/// <summary>
	/// When set, the prefix goes through UIUtil.ConvertToLocalizeSpriteName with this flag, so the
	/// frames follow the current language.
	/// </summary>
	[SerializeField][HideInInspector] private bool mIsFullLocalizeImage = false; 

	private UISprite mSprite;
    private float mDelta = 0f;
    private int mIndex = 0;
    [SerializeField]
	[HideInInspector]
	private int mFPS = 30;
	[HideInInspector]
	[SerializeField]
	private string mPrefix = string.Empty;
	[HideInInspector]
	[SerializeField]
	private string mAnimEndSpriteName = string.Empty;
	[HideInInspector]
	[SerializeField]
	private bool mLoop = true;
    private bool mActive = true;
    private List<string> mSpriteNames = new List<string>();

    private eLanguage mCurLanguage = eLanguage.xu;


	/// <summary>
	/// How many frames does the sprite animation have?
	/// </summary>

	public int frames { get { return mSpriteNames.Count; } }

	/// <summary>
	/// Animation framerate.
	/// </summary>

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }

	/// <summary>
	/// Set the name prefix used to filter sprites.
	/// </summary>

	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }

    /// <summary>
    /// 어떤 sprite 까지 쓸지 셋하는 변수
    /// </summary>
    public int MaxSprites { get { return mMaxSprites; } set { if (mMaxSprites != value) { mMaxSprites = value; RebuildSpriteList(); } } }

	/// <summary>
	/// Name of the sprite at which the animation ends.
	/// </summary>

	public string AnimEndSpriteName { get { return mAnimEndSpriteName;} set {mAnimEndSpriteName = value;} }

	/// <summary>
	/// Enable or disable looping
	/// </summary>

	public bool loop { get { return mLoop; } set { mLoop = value; } }

	/// <summary>
	/// Is the animation still active?
	/// </summary>

	public bool isPlaying { get { return mActive; } }

	public bool isLocalizeImage {
		get { return mIsLocalizeImage; }
		set { mIsLocalizeImage = value; }
	}

	public bool isFullLocalizeImage {
		get { return mIsFullLocalizeImage; }
		set { mIsFullLocalizeImage = value; }
	}

	/// <summary>
	/// Rebuild the sprite list first thing.
	/// </summary>

	void Start () { mCurLanguage = Singleton<OptionManager>.Instance.Language; RebuildSpriteList(); }

	/// <summary>
	/// Advance the animation.
	/// </summary>

	void Update ()
	{
        // Checked every frame, so a language change swaps in that language's frames without a
        // restart.
        if (mCurLanguage != Singleton<OptionManager>.Instance.Language)
        {
            mCurLanguage = Singleton<OptionManager>.Instance.Language;
            RebuildSpriteList();
        }

		// Needs at least two frames and a positive FPS. In edit mode it never advances.
		if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0f)
		{
			mDelta += Time.deltaTime;
			float rate = 1f / mFPS;

			// At most one frame advances per Update, and leftover time carries over. For example,
			// at 30 fps a 0.05 s frame leaves about 0.017 s in mDelta.
			if (rate < mDelta)
			{
				mDelta = (rate > 0f) ? mDelta - rate : 0f;

				// Reaching the end of the list or the frame named AnimEndSpriteName rewinds to 0,
				// so that frame is never shown. Without loop, playback stops and the last shown
				// frame stays.
				if (++mIndex >= mSpriteNames.Count || mSpriteNames[mIndex] == AnimEndSpriteName)
				{
					mIndex = 0;
                    mActive = loop;
				}

                if (mActive)
				{
					mSprite.spriteName = mSpriteNames[mIndex];
					mSprite.MakePixelPerfect();
				}
			}
		}
	}

	/// <summary>
	/// Rebuild the sprite list after changing the sprite name.
	/// </summary>

	void RebuildSpriteList ()
	{
		// Looked up here because the property setters can call this before Start.
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();

		if (mSprite != null && mSprite.atlas != null)
		{
			List<UIAtlas.Sprite> sprites = mSprite.atlas.spriteList;
            
			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UIAtlas.Sprite sprite = sprites[i];
				if (isLocalizeImage)
				{
					//로컬라이징하는 이미지도 자동재생
					if (string.IsNullOrEmpty(mPrefix))
					{
						mSpriteNames.Add(sprite.name);
					}
					else
					{
						string prefix = UIUtil.ConvertToLocalizeSpriteName(mPrefix, isFullLocalizeImage);
						if (sprite.name.StartsWith(prefix))
						{
							mSpriteNames.Add(sprite.name);
						}
					}
				}
				else
				{
					if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
					{
						mSpriteNames.Add(sprite.name);
					}
				}
			}
			// Frames play in sorted name order, so numbered names need fixed width. For example,
			// "10" sorts before "2", but "02" sorts before "10".
			mSpriteNames.Sort();
		}

        // max 가 있으면 list 은 옵젝 준 개수만큼만

        if( mMaxSprites != 0 )
        {
            // A nonzero mMaxSprites keeps only that many sorted frames; for example, 12 names with
            // max 8 keep the first 8. Zero keeps them all.
            while (mSpriteNames.Count > mMaxSprites)
            {
                mSpriteNames.RemoveAt(mMaxSprites);
            }
        }
	}

	/// <summary>
	/// Reset the animation to the beginning.
	/// </summary>

	public void Reset()
	{
		mActive = true;
		mIndex = 0;

		// An empty list leaves the current sprite as it is.
		if (mSprite != null && mSpriteNames.Count > 0)
		{
			mSprite.spriteName = mSpriteNames[mIndex];
			mSprite.MakePixelPerfect();
		}
	}

    public int GetCurIndex()
    {
        return mIndex;
    }

    /// <summary>
    /// nIndex is not range-checked, so it must lie within the frame list when that list is
    /// non-empty.
    /// </summary>
    public void SetIndex(int nIndex)
    {
        mIndex = nIndex;

        if (mSprite != null && mSpriteNames.Count > 0)
        {
            mSprite.spriteName = mSpriteNames[mIndex];
            mSprite.MakePixelPerfect();
        }
    }
}

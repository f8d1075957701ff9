/// <summary>
/// Drives a tutorial card. SetPosition slides the card container in from 680 units off the chosen
/// side to a resting spot 248 units from the centre over 0.25 seconds. SetImage loads the card art
/// and picks the frame background from the character's data, and SetImageGray toggles a black
/// overlay. A CENTER position is stored but starts no tween.
/// </summary>
public class TP_Card : SP_Common
{
    private const float c_fStartPosX = 680.0f;
    private const float c_fEndPosX = 248.0f;
    private const float c_fMoveTwPosTime = 0.25f;


    // UI
    public UnityEngine.Transform ParentCard;
    public UnityEngine.Transform ParentReverse;
    public UITexture TexCardMain;
    public UISprite SprCardBG;
    public UISprite SprCardBlack;


    // Control
    private float m_fLocalTime = 0.0f;

    public eSE_SCENECARD_POS Pos { get; set; }
    public int ShowTime { get; set; }

    public void SetPosition(eSE_SCENECARD_POS ePos)
    {
        Pos = ePos;

        UnityEngine.Vector3 EndPos = GetEndPosition(Pos);

        if (Pos == eSE_SCENECARD_POS.LEFT)
        {
            // Begin is called with a zero target only to create or restart the tweener; the from
            // and to values set right after define the real path, e.g. from (-680,0,0) to
            // (-248,0,0) for LEFT.
            TweenPosition PrefabPos = TweenPosition.Begin(ParentCard.gameObject, c_fMoveTwPosTime, UnityEngine.Vector3.zero);
            PrefabPos.from = UnityEngine.Vector3.left * c_fStartPosX;
            PrefabPos.to = EndPos;
            PrefabPos.method = UITweener.Method.EaseInOut;
        }
        else if (Pos == eSE_SCENECARD_POS.RIGHT)
        {
            // Mirror of the LEFT case: from (680,0,0) to (248,0,0).
            TweenPosition PrefabPos = TweenPosition.Begin(ParentCard.gameObject, c_fMoveTwPosTime, UnityEngine.Vector3.zero);
            PrefabPos.from = UnityEngine.Vector3.right * c_fStartPosX;
            PrefabPos.to = EndPos;
            PrefabPos.method = UITweener.Method.EaseInOut;
        }
    }

    public void SetImage(string ImageName, string ID)
    {
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexCardMain.gameObject, ImageName, typeof(UITexture));
    
        // int.Parse throws if ID is not a plain integer, and a character missing from DBManager
        // leaves the background sprite unchanged.
        int CardID = int.Parse(ID);
        Character CharacterInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(CardID);
        if (CharacterInfo != null)
        {
            SprCardBG.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(CharacterInfo.Ch_Element, CharacterInfo.Ch_Value, CharacterInfo.Ch_Position.IsManager(), false);
        }
    }
    public void SetImageGray(bool bGray)
    {
        SprCardBlack.gameObject.SetActive(bGray);
    }


    #region Private Function

    /// <summary>
    /// Any position other than LEFT or RIGHT resolves to the centre, the same as CENTER.
    /// </summary>
    private UnityEngine.Vector3 GetEndPosition(eSE_SCENECARD_POS ePosition)
    {

        if (ePosition == eSE_SCENECARD_POS.LEFT)
        {
            return UnityEngine.Vector3.left * c_fEndPosX;
        }
        else if (ePosition == eSE_SCENECARD_POS.RIGHT)
        {
            return UnityEngine.Vector3.right * c_fEndPosX;
        }
        else if (ePosition == eSE_SCENECARD_POS.CENTER)
        {
            return UnityEngine.Vector3.zero;
        }

        return UnityEngine.Vector3.zero;
    }

    #endregion
}

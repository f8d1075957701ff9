/// <summary>
/// Picks the illustration atlas for the player's starting team: DefaultCard 2 uses the second
/// atlas, and any other value uses the first.
/// </summary>
public class TutorialAtlasList : UnityEngine.MonoBehaviour
{
    public UIAtlas[] ar_IllustAtlas = new UIAtlas[2];

    public UIAtlas GetAtlasByDefaultCard()
    {
        if(2 == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard)
        {
            return ar_IllustAtlas[1];
        }

        return ar_IllustAtlas[0];
    }
}

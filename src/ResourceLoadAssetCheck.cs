/*
 * Holds the original file name when a loaded asset's name differs.
 */
using UnityEngine;

public class ResourceLoadAssetCheck : MonoBehaviour
{
	/// <summary>
	/// 名前が違う場合(ベースキャラカードのレアリティ変換の場合）　元々の名前を保存しておく
	/// </summary>
    public string LoadFileName
    {
        get;
        set;
    }
}

/*
 * Stores one callback; CompleteResourceLoadAsset runs it if set and then removes this component.
 */
using System;
using UnityEngine;

// ---------------------------
// ロード完了をコールバックで返すデータ
// ---------------------------
public class ResourceLoadAssetCheckComplete : MonoBehaviour
{
	private Action	ActLoadComplete;
	
	public void SetActLoadComplete(Action ActComplete)
	{
		ActLoadComplete = ActComplete;	
	}
	
	//-----------------------------
	// ロード完了
	//-----------------------------
	public void CompleteResourceLoadAsset()
	{
		if(ActLoadComplete != null) ActLoadComplete();
		
		Destroy(this);		// コンポーネントを削除する
	}
}

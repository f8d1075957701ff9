/*
 * Shows up to four active buffs from PlayerAssetManager on the main screen, one per slot in list
 * order. UpdateMainBuffItemList rebuilds the slots, and UpdateBuffItemRemainTime refreshes their
 * timers by walking the list in the same order, so slot i stays matched to buff i while the list
 * is unchanged.
 */
using UnityEngine;

public class CMainBuffItemList : MonoBehaviour
{
	public GameObject[] arBuffItem = new GameObject[4];

	public const int c_nMaxBuffCount = 4;

	public void UpdateMainBuffItemList()
	{
		// Hides all slots first, so slots left after a shorter list stay hidden.
		foreach (var item in arBuffItem)
		{
			item.gameObject.SetActive(false);	// 최초 비활성 처리..
		}

		int BuffIndex = 0;
		foreach (BasicBuffInfo NewBuff in SingletonBehaviour<PlayerAssetManager>.Instance.BuffList)
		{
			// Buffs past the fourth are not shown.
			if (BuffIndex >= c_nMaxBuffCount)
			{
				return;
			}
			GameObject Item = arBuffItem[BuffIndex];
			
			Item.gameObject.SetActive(true);
			Item.GetComponent<MainBuffItem>().CreateBuffItem(NewBuff);

			BuffIndex++;
		}
	}

	public void UpdateBuffItemRemainTime()
	{
		int BuffIndex = 0;
		foreach (BasicBuffInfo NewBuff in SingletonBehaviour<PlayerAssetManager>.Instance.BuffList)
		{
			if (BuffIndex >= c_nMaxBuffCount)
			{
				return;
			}
			GameObject Item = arBuffItem[BuffIndex];
			
			// Remaining time is EndTime minus now, which turns negative once the buff has ended.
			System.TimeSpan Span = NewBuff.EndTime - System.DateTime.Now;
			Item.GetComponent<MainBuffItem>().UpdateRemainTime(Span);

			BuffIndex++;
		}
	}
}

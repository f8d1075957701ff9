using UnityEngine;

/// <summary>
/// A popup showing the user's spirit stones; its list is loaded again when SC_Item_List arrives.
/// </summary>
public class SpiritStonePopup : MonoBehaviour
{
	public static SpiritStonePopup Instance { get; private set; }

	public SpiritStoneListUI m_SpiritStoneListUI;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	public void OnRecvSpiritStoneList()
	{
		if (m_SpiritStoneListUI.IsStarted) m_SpiritStoneListUI.LoadFromInven(false);
	}
}

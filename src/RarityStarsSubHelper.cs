/*
 * Keeps the given star object's active state matching this object: the setter copies the current
 * activeSelf at once, and OnEnable and OnDisable follow later changes.
 */
using UnityEngine;

/// <summary>
/// RarityStarsBehaviourコンポーネントのアクティブ変更を監視して同調させるためのコンポーネント
/// </summary>
public class RarityStarsSubHelper : MonoBehaviour
{
	public GameObject m_RarityStarsObj;

	/// <summary>対象コンポーネントのGameObject設定</summary>
	public GameObject RarityStarsObj {
		get { return m_RarityStarsObj; }
		set
		{
			m_RarityStarsObj = value;
			// Needed because OnEnable already ran when the component was added, before this target
			// was set.
			if (m_RarityStarsObj != null) m_RarityStarsObj.SetActive(gameObject.activeSelf);
		}
	}

	/// <summary>対象コンポーネントをアクティブに同調</summary>
	private void OnEnable()
	{
		if (RarityStarsObj != null) RarityStarsObj.SetActive(true);
	}

	/// <summary>対象コンポーネントを非アクティブに同調</summary>
	private void OnDisable()
	{
		if (RarityStarsObj != null) RarityStarsObj.SetActive(false);
	}
}

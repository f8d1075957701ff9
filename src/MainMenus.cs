/*
 * Slides this menu up or down with its TweenPosition and deactivates it once the down slide
 * finishes. On Start and on each OnEnable, it shows the new-mission-reward marker if any chain
 * mission, or any slot of a sponsor mission, has status 1.
 */
using UnityEngine;

public class MainMenus : MonoBehaviour
{
	public Transform m_ParentNewMissionReward;

	private void Start()
	{
		SetEnableNewMissionReward();
	}

	private void OnEnable()
	{
		SetEnableNewMissionReward();
	}

	private void Update()
	{
	}

	public void setUp()
	{
		// The object is activated before tweening because its components do not run while it is
		// inactive.
		base.gameObject.SetActive(value: true);
		Move(bUp: true);
	}

	public void setDown()
	{
		Move(bUp: false);
	}

	private void Move(bool bUp)
	{
		TweenPosition component = GetComponent<TweenPosition>();
		if (bUp)
		{
			// Clearing the callback stops an up slide from hiding the menu when it finishes, in
			// case a callback from an earlier down slide is still set.
			component.onFinished = null;
		}
		else
		{
			component.onFinished = delegate
			{
				base.gameObject.SetActive(value: false);
			};
		}
		component.Play(bUp);
		component.Reset();
	}

	public void SetEnableNewMissionReward()
	{
		// With no marker assigned, the mission lists are not read at all.
		if (m_ParentNewMissionReward == null)
		{
			return;
		}
		// The loops do not stop early. Once value is true it stays true, and empty lists leave the
		// marker hidden.
		bool value = false;
		for (int i = 0; i < Singleton<SponsorManager>.Instance.CMissionList.Count; i++)
		{
			BasicChainMission basicChainMission = Singleton<SponsorManager>.Instance.CMissionList[i];
			if (basicChainMission.status == 1)
			{
				value = true;
			}
		}
		for (int j = 0; j < Singleton<SponsorManager>.Instance.SMissionList.Count; j++)
		{
			BasicSponsorMission basicSponsorMission = Singleton<SponsorManager>.Instance.SMissionList[j];
			for (int k = 0; k < basicSponsorMission.status.Length; k++)
			{
				if (basicSponsorMission.status[k] == 1)
				{
					value = true;
				}
			}
		}
		m_ParentNewMissionReward.gameObject.SetActive(value);
	}
}

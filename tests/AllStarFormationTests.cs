// The all-star room formation (AllStarFormation): a player joining a room may only fill the slot
// reserved for them; every other slot shows its lock.
using UnityEngine;
using Xunit;

public class AllStarFormationTests
{
	[Fact]
	public void JoiningLocksEverySlotButTheReservedOne()
	{
		TestGame.Reset();
		SingletonBehaviour<DBManager>.Instance.AllLoadResourceXml();
		AllStarFormation formation = PlayerLoop.CreateSceneObject<AllStarFormation>("AllStarFormation");
		formation.m_FriendContent = PlayerLoop.CreateSceneObject<FormationFriendUIContent>("FriendContent");
		formation.m_FriendContent.m_TextLabelFlicker = null;	// card slots with a plain text label
		FormationUIContent reserved = Slot(formation, eChPosition.FW, 0);
		FormationUIContent other = Slot(formation, eChPosition.FW, 1);

		// The room (a raid match of the tables) reserves server slot 0, the first forward.
		formation.EnterRoomInfo = new SC_EnterRoom { match_id = 50101, raid_level = 1, my_reservation_index = 0 };
		bool reservedLocked = reserved.IsLock, otherLocked = other.IsLock;
		formation.gameObject.SetActive(false);

		Assert.False(reservedLocked);
		Assert.True(otherLocked);
	}

	static FormationUIContent Slot(AllStarFormation formation, eChPosition pos, int idx)
	{
		FormationUIContent slot = PlayerLoop.CreateSceneObject<FormationUIContent>(pos.ToString() + idx);
		slot.m_Position = pos;
		slot.m_Index = idx;
		slot.m_TextLabelFlicker = null;
		slot.m_CostOverObj = null;	// no cost limit here
		slot.m_FocusOnObj.AddComponent<TweenAlpha>();	// the focus frame fades in (it is in the prefab)
		slot.transform.parent = formation.m_FormationParentObj.transform;
		return slot;
	}
}

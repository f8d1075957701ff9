using System.Collections.Generic;

/// <summary>
/// A spirit stone: its handle (0 for a stone only shown, not owned), its Item row, level, favourite
/// mark, failed enchant count and up to five added options (option id = skill id, value = skill
/// level), and the card it is equipped on.
/// </summary>
public class SpiritStone
{
	/// <summary>
	/// Enchanting runs from level 1 through the 15 enchant steps (the auto enchant's steps).
	/// </summary>
	private const int c_nMaxLv = 16;

	public long Handle { get; private set; }
	public int ID { get; private set; }
	public Item ItemInfo { get; private set; }
	public int Lv { get; private set; }
	public bool Favorite { get; set; }
	public int FailCnt { get; private set; }
	public InvenCard CardInfo { get; set; }

	public List<StoneOption> StoneOptions { get; private set; }
	/// <summary>
	/// One entry for each option that is set, in option order.
	/// </summary>
	public List<SkillLevel> ItemOptSkillLevels { get; private set; }
	/// <summary>
	/// The stone's skills: those of its options that name a known skill.
	/// </summary>
	public List<SkillLevel> SkillLevels { get; private set; }

	public SpiritStoneListUIContentData SSListRenderData { get; private set; }

	public int MaxLv { get { return c_nMaxLv; } }
	public bool IsMaxLv { get { return Lv >= MaxLv; } }

	public SpiritStone(long handle, int id, int lv = 1, bool favorite = false)
	{
		SSListRenderData = new SpiritStoneListUIContentData();
		SetData(handle, id, lv, favorite, 0, null, null);
	}

	public SpiritStone(BasicItem item)
	{
		SSListRenderData = new SpiritStoneListUIContentData();
		SetData(item);
	}

	public SpiritStone(BasicItemInfo info)
		: this(0, info.iItemID, info.iItemLevel)
	{
		SetOptions(info.iItemOptionID, info.iItemOptionValue);
	}

	public SpiritStone(Item_Simple_Info info)
		: this(0, info.id, info.level)
	{
		SetOptions(info.option_id, info.option_value);
	}

	public void SetData(BasicItem item)
	{
		SetData(item.sid, item.id, item.level, item.favorite != 0, item.fail_count, item.option_id, item.option_value);
	}

	private void SetData(long handle, int id, int lv, bool favorite, int failCnt, int[] optionIds, int[] optionValues)
	{
		Handle = handle;
		ID = id;
		ItemInfo = SingletonBehaviour<DBManager>.Instance.GetItem(id);
		Lv = lv;
		Favorite = favorite;
		FailCnt = failCnt;
		SetOptions(optionIds, optionValues);
	}

	private void SetOptions(int[] optionIds, int[] optionValues)
	{
		StoneOptions = new List<StoneOption>();
		ItemOptSkillLevels = new List<SkillLevel>();
		SkillLevels = new List<SkillLevel>();
		if (optionIds == null) return;

		for (int i = 0; i < optionIds.Length; i++)
		{
			StoneOptions.Add(new StoneOption(optionIds[i], optionValues[i]));
			if (optionIds[i] == 0) continue;

			SkillLevel skillLevel = new SkillLevel();
			skillLevel.SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(optionIds[i]);
			skillLevel.Level = optionValues[i];
			ItemOptSkillLevels.Add(skillLevel);
			if (skillLevel.SkillData != null) SkillLevels.Add(skillLevel);
		}
	}
}

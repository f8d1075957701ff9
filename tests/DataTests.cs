// The game data: DBManager.LoadAllBinary on the shipped tables (data/patch/Android/JP, made by
// tools/MakeTables) in the engine stand-in's loop, a record through its Write and Read, and a table that
// fails its patch-list hash fetched again from the patch server's stand-in. Each test has its own
// persistentDataPath (UNITY_PERSISTENT_DATA_PATH), put back afterwards.
using System;
using System.IO;
using Servers;
using UnityEngine;
using Xunit;

public class DataTests : IDisposable
{
	static readonly string Patch = Path.Combine(AppContext.BaseDirectory, "../../../../data/patch");
	readonly string m_SavedDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
	readonly string m_SavedHostMap = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
	readonly string m_Dir = Directory.CreateTempSubdirectory("DataTests").FullName;

	public DataTests()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", m_Dir);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", m_SavedDataPath);
		Environment.SetEnvironmentVariable("UNITY_HOST_MAP", m_SavedHostMap);
		Directory.Delete(m_Dir, true);
	}

	// As the patch scene leaves them: each file saved as jp_<Name>, the patch list read by the game's
	// own XML reader (as CheckServerInfo does) and its hashes handed to ResourceDownLoadManager.
	static DBManager PlaceTables()
	{
		TestGame.Reset();
		foreach (string file in Directory.GetFiles(Path.Combine(Patch, "Android/JP"), "jp_*.scab", SearchOption.AllDirectories))
			NGUITools.Save(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
		InfoXmlDBHandler<PatchFile> patchList = new InfoXmlDBHandler<PatchFile>();
		using (StreamReader reader = new StreamReader(Path.Combine(Patch, "Android/JP/PatchLiveJP.xml")))
			new SmallXmlParser().Parse(reader, patchList);
		Singleton<ResourceDownLoadManager>.Instance.dicPatchFileList.Clear();
		foreach (PatchFile file in patchList.DataList)
			Singleton<ResourceDownLoadManager>.Instance.AddPatchFileInfo(file);
		return SingletonBehaviour<DBManager>.Instance;
	}

	[Fact]
	public void LoadAllBinaryPutsTheShippedRowsInPlace()
	{
		DBManager db = PlaceTables();
		db.LoadUpdateSceneXML();
		bool done = false;
		db.LoadAllBinary(() => done = true);
		Assert.True(PlayerLoop.RunUntil(() => done, 300));

		Character card = db.GetCharacter(1001);
		Assert.Equal("Aaron Vale", db.GetText(card.Ch_Name_ID));
		Assert.NotNull(db.GetSkill(card.Skill_Main_ID));
		Assert.All(db.GetGameChapter(1).matchs, id => Assert.NotNull(db.GetGameMatch(id)));
		// The merged tables: Character2s, HChapters with HMatchs, TextStorys.
		Assert.NotNull(db.GetCharacter(2001));
		Assert.NotNull(db.GetGameMatch(db.GetGameChapter(101, eCONTENT.NORMAL, eSTORYMODE.CHALLENGE).chapter_1));
		Assert.Equal("The season begins.", db.GetText("ts_1"));
		// Texts hold the places their code fills: a store's price, a club history row, the rename's time left.
		Assert.Equal("1,000 crystals", string.Format(db.GetText("dailyevent_reward3"), UIUtil.ConvertToNumStrWithComma(1000)));
		Assert.Equal("Player2 joined the club.", new ClubHistory(new Club_History { nickname = System.Text.Encoding.UTF8.GetBytes("Player2"), his_type = 11, create_date = new byte[20] }).Message);
		Assert.Equal("Days left: 6", UIUtil.ConvertToRemainTime(DateTime.Now.AddDays(6.5), "ui_store_left_days", "ui_store_left_ours", "ui_store_left_mins"));
	}

	[Fact]
	public void CharacterReadsBackWhatItsWriteWrote()
	{
		Character card = new Character { Ch_ID = 1001, Ch_Name_ID = "ch_na_1001", Ch_Element = eChElement.fire,
			Ch_Suelectric_Element2 = eChElement.wind, Ch_Growtype = 1.5f, Ch_Evolution1 = 1011, Ch_Weather_immune1 = 0,
			Ch_Weather_immune2 = 2, Skill_Talant_ID3 = 203, Ch_acquire = "3,1", Ch_Who = 1 };
		MemoryStream bytes = new MemoryStream();
		card.Write(new BinaryWriter(bytes));
		bytes.Position = 0;
		Character back = Character.Read(new BinaryReader(bytes));

		Assert.Equal(bytes.Length, bytes.Position);
		MemoryStream again = new MemoryStream();
		back.Write(new BinaryWriter(again));
		Assert.Equal(bytes.ToArray(), again.ToArray());
		Assert.Equal(new[] { eChElement.fire, eChElement.wind }, back.Ch_Elements);
		Assert.Equal(new[] { 0, 2 }, back.Ch_Weather_immunes);
		Assert.Equal(1.5f, back.Ch_Growtype);
		Assert.Equal("3,1", back.Ch_acquire);
	}

	[Fact]
	public void TableFailingItsPatchHashIsFetchedAgainThenLoaded()
	{
		DBManager db = PlaceTables();
		// A stale Skills table that reads fine: its first row only.
		byte[] shipped = CutSkillsAfterFirstRow(0);

		LoadAllFromPatchServer(db);

		Assert.Equal(shipped, NGUITools.Load("jp_Skills"));
		Assert.NotNull(db.GetSkill(301));
	}

	// A table cut off inside its second row, with no hash in the patch list: the row read before the cut
	// doesn't stay, so the table fetched again loads (else its first key repeats and it's fetched forever).
	[Fact]
	public void TableCutOffWithNoHashIsFetchedAgainThenLoaded()
	{
		DBManager db = PlaceTables();
		CutSkillsAfterFirstRow(1);
		Singleton<ResourceDownLoadManager>.Instance.dicPatchFileList["jp_Skills"].HashValue = "";

		LoadAllFromPatchServer(db);

		Assert.NotNull(db.GetSkill(301));
	}

	/// <summary>Saves the shipped Skills table cut <paramref name="extra"/> bytes past its first row; returns it whole.</summary>
	static byte[] CutSkillsAfterFirstRow(int extra)
	{
		byte[] shipped = NGUITools.Load("jp_Skills");
		MemoryStream firstRow = new MemoryStream(shipped);
		Skill.Read(new BinaryReader(firstRow));
		NGUITools.Save("jp_Skills", shipped.AsSpan(0, (int)firstRow.Position + extra).ToArray());
		return shipped;
	}

	/// <summary>LoadAllBinary with the patch server's stand-in serving the tables it fetches again.</summary>
	static void LoadAllFromPatchServer(DBManager db)
	{
		PatchServer server = new PatchServer(new Settings { HttpPort = 0, DataDir = Patch });
		server.Start();
		try
		{
			Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "patch-cdn.example=127.0.0.1:" + server.Port);
			bool done = false;
			db.LoadAllBinary(() => done = true);
			Assert.True(PlayerLoop.RunUntil(() => done, 300, true));
		}
		finally { server.Stop(); }
	}
}

// Makes the shipped tables again from src/Resources/DB/jp/*.xml with the game's own converter:
// DBManager.AllLoadResourceXml in CREATE_AND_LOAD mode (each record's Write) writes them under
// Application.dataPath/DB/jp/Bin; they are copied as jp_<Name>.scab to <patch>/ver1.001/DB, and the patch
// lists (PatchLiveJP.xml, PatchReviewJP.xml) are written with the MD5 of every file under <patch>/ver1.001
// (with the blank placeholder bundles kept there: Atlas/*.scab, Sound/*.scab).
// Usage: MakeTables <patch folder, e.g. data/patch/Android/JP>
using System.IO;
using System.Text;
using UnityEngine;

public static class MakeTables
{
	// The patch version; the game keeps three decimals of it (UpdatePatchManager.SendLocalSavePatchVersion).
	const string Version = "1.001";

	public static void Main(string[] args)
	{
		string patchDir = Path.GetFullPath(args[0]);
		string binDir = Application.dataPath + "/DB/jp/Bin";
		if (Directory.Exists(binDir)) {
			Directory.Delete(binDir, true);
		}
		DBManager.Instance.AllLoadResourceXml(eBinaryLoad.CREATE_AND_LOAD);

		string dbDir = Path.Combine(patchDir, "ver" + Version, "DB");
		Directory.CreateDirectory(dbDir);
		foreach (string file in Directory.GetFiles(binDir, "*.scab")) {
			string name = Path.GetFileName(file);
			File.Copy(file, Path.Combine(dbDir, name.StartsWith("jp_") ? name : "jp_" + name), true);
		}

		StringBuilder list = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<PatchFiles>\n");
		// Every folder's files: the tables and the blank placeholder bundles shipped beside them (Atlas, Sound).
		string[] dirs = Directory.GetDirectories(Path.Combine(patchDir, "ver" + Version));
		System.Array.Sort(dirs, System.StringComparer.Ordinal);
		foreach (string dir in dirs) {
			string[] files = Directory.GetFiles(dir, "*.scab");
			System.Array.Sort(files, System.StringComparer.Ordinal);
			foreach (string file in files) {
				list.AppendFormat("\t<PatchFile BundleVersion=\"\" Version=\"{0}\" Path=\"{1}\" FileName=\"{2}\" HashValue=\"{3}\" />\n",
					Version, Path.GetFileName(dir), Path.GetFileNameWithoutExtension(file), Util.GetMD5Value(File.ReadAllBytes(file)));
			}
		}
		list.Append("</PatchFiles>\n");
		File.WriteAllText(Path.Combine(patchDir, "PatchLiveJP.xml"), list.ToString());
		File.WriteAllText(Path.Combine(patchDir, "PatchReviewJP.xml"), list.ToString());
	}
}

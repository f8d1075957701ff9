// Stands in for UnityEngine.Resources: assets read from the Resources folder beside the program
// (AppContext.BaseDirectory/Resources), by path without extension. .xml/.txt/.bytes files load as
// TextAsset; a .prefab file is a blank placeholder's text (PlayerLoop.LoadPlaceholder: the components of
// a GameObject outside the scene); nothing there gives null, as in Unity.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".xml", ".bytes" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string ext in s_TextExtensions)
			{
				if (File.Exists(basePath + ext) && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
					return new TextAsset(File.ReadAllBytes(basePath + ext)) { name = Path.GetFileName(path) };
			}
			if (File.Exists(basePath + ".prefab") && systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
				return PlayerLoop.LoadPlaceholder(Path.GetFileName(path), File.ReadAllBytes(basePath + ".prefab"));
			return null;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Progress = 1f }; }
	}
}

// Stands in for UnityEngine.Application: paths, language, level loading and Quit, handed to the
// PlayerLoop stand-in. persistentDataPath is the UNITY_PERSISTENT_DATA_PATH environment variable,
// else <temp>/UnityPersistentData (created when asked for). The network counts as local (wifi) when
// this machine has one up.
using System;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	/// <summary>
	/// OpenURL here only logs the URL, where Unity opens it in the device's browser, and isPlaying
	/// is always true, where Unity gives false in the editor outside play mode.
	/// </summary>
	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "UnityPersistentData");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static NetworkReachability internetReachability
		{
			get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				while (!c.IsNeutralCulture && c.Parent != c && !c.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
				string lang = c.EnglishName.Split(' ')[0];
				return Enum.TryParse(lang, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { PlayerLoop.RequestQuit(); }

		public static void LoadLevel(string name) { PlayerLoop.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { PlayerLoop.RequestLoad(name, true); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return PlayerLoop.RequestLoad(levelName, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return PlayerLoop.RequestLoad(levelName, true); }
	}
}

// Stands in for UnityEngine.Screen, SystemInfo and Handheld: the device, without a display. Screen
// size comes from UNITY_SCREEN_WIDTH / UNITY_SCREEN_HEIGHT (default 1280 x 720); nothing is shown
// or vibrated.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return Setting("UNITY_SCREEN_WIDTH", 1280); } }
		public static int height { get { return Setting("UNITY_SCREEN_HEIGHT", 720); } }
		public static int sleepTimeout { get; set; }
		static int Setting(string name, int dflt) { return int.TryParse(Environment.GetEnvironmentVariable(name), out int v) ? v : dflt; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
	}

	public static class Handheld
	{
		public static void Vibrate() {}
		// There is no screen: the movie counts as played at once.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return true; }
	}

	public static class GUI
	{
		// No input reaches the immediate-mode GUI: a button is never pressed.
		public static bool Button(Rect position, string text) { return false; }
	}
}

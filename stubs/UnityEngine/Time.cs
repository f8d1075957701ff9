// Stands in for UnityEngine.Time: game time advanced by the PlayerLoop stand-in by a fixed step per
// frame (PlayerLoop.FrameTime), so runs are deterministic; realtimeSinceStartup is real.
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time, s_FixedTime;
		internal static int s_FrameCount;
		internal static bool s_InFixedUpdate;
		static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();

		public static float time { get { return s_InFixedUpdate ? s_FixedTime : s_Time; } }
		public static float deltaTime { get { return s_InFixedUpdate ? fixedDeltaTime : PlayerLoop.FrameTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get { return s_FrameCount; } }
		public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
	}
}

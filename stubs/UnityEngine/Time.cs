// Stands in for UnityEngine.Time. The host's Engine.Frame() advances it by a fixed step
// (Engine.FrameStep, unscaled); deltaTime = step * timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		internal static double s_FixedTime;
		internal static double s_Realtime;
		internal static float s_DeltaTime;
		internal static int s_FrameCount;
		internal static bool s_InFixedUpdate;
		static float s_TimeScale = 1f;

		public static float time { get { return s_InFixedUpdate ? (float)s_FixedTime : (float)s_Time; } }
		public static float deltaTime { get { return s_InFixedUpdate ? fixedDeltaTime : s_DeltaTime; } }
		/// <summary>
		/// Returns the raw frame delta, unlike Unity, which smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return s_DeltaTime; } }
		public static float fixedTime { get { return (float)s_FixedTime; } }
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get { return (float)s_Realtime; } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Reset()
		{
			s_Time = s_FixedTime = s_Realtime = 0;
			s_DeltaTime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
			s_InFixedUpdate = false;
			fixedDeltaTime = 0.02f;
		}
	}
}

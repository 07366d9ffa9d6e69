// Stand-in for UnityEngine.Time (the engine is not available here): a fixed step per frame, driven by the host.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameStep = 0.02f;
		static float s_Time, s_UnscaledTime, s_LevelLoadTime, s_Delta, s_UnscaledDelta;
		static int s_FrameCount;
		internal static bool s_InFixedStep;

		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = FrameStep;
		/// <summary>
		/// Inside a fixed step this gives fixedDeltaTime times timeScale, unlike Unity, which
		/// returns fixedDeltaTime unscaled.
		/// </summary>
		public static float deltaTime => s_InFixedStep ? fixedDeltaTime * timeScale : s_Delta;
		public static float time => s_Time;
		public static float timeSinceLevelLoad => s_Time - s_LevelLoadTime;
		public static int frameCount => s_FrameCount;

		internal static void BeginFrame()
		{
			s_FrameCount++;
			s_UnscaledDelta = FrameStep;
			s_Delta = FrameStep * timeScale;
			s_Time += s_Delta;
			s_UnscaledTime += FrameStep;
		}
		internal static void LevelLoaded() { s_LevelLoadTime = s_Time; }
		internal static void Reset()
		{
			s_Time = s_UnscaledTime = s_LevelLoadTime = s_Delta = s_UnscaledDelta = 0;
			s_FrameCount = 0; s_InFixedStep = false; timeScale = 1f; fixedDeltaTime = FrameStep;
		}
	}
}

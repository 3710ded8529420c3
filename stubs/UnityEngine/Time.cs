// Stand-in for the game engine's Time, Input, Screen and Debug: fixed 1/60 s frames, the keys and
// axes the start holds down, a 1024x768 screen, and log lines printed to the run's output.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime
		{
			get { return Engine.inFixedStep ? fixedDeltaTime : Engine.frameDelta; }
		}

		public static float fixedDeltaTime
		{
			get { return 0.02f; }
		}

		public static float time
		{
			get { return (float)Engine.time; }
		}

		public static float timeScale
		{
			get { return Engine.timeScale; }
			set { Engine.timeScale = value; }
		}

		public static float realtimeSinceStartup
		{
			get { return Engine.frameCount * Engine.FrameTime; }
		}
	}

	public enum KeyCode
	{
		None,
		Backspace,
		Tab,
		Return,
		Escape,
		Space,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Menu
	}

	public static class Input
	{
		static HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool anyKeyDown
		{
			get { return down.Count > 0; }
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		/// <summary>
		/// The key is down for the next frame.
		/// </summary>
		internal static void PressKey(KeyCode key)
		{
			pending.Add(key);
		}

		internal static void HoldAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		internal static void BeginFrame()
		{
			down = pending;
			pending = new HashSet<KeyCode>();
		}

		internal static void EndFrame()
		{
			down.Clear();
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = 1024;
				r.height = 768;
				return r;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Engine.Print("warning: " + message);
		}

		public static void LogError(object message)
		{
			Engine.Print("error: " + message);
		}
	}
}

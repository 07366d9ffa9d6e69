// Stand-in for UnityEngine.Input (the engine is not available here): one finger, the mouse that follows it,
// keys and axes, all fed by the host (UnityEngine.StandIn.Host).
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		/// <summary>
		/// Only these keys exist in this stub, while Unity's KeyCode has many more, so Host.Key
		/// fails on any other key name.
		/// </summary>
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1 = 324
	}

	public static class Input
	{
		// Host-side state.
		static bool s_PendingDown, s_PendingUp, s_Held;
		static Vector2 s_Pos, s_FramePos;
		static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>(), s_KeysDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		// This frame's view.
		static Touch s_Touch;
		static int s_TouchCount;
		static GameObject s_MouseTarget;

		public static int touchCount => s_TouchCount;
		public static Touch GetTouch(int index)
		{
			if (index != 0 || s_TouchCount == 0) throw new UnityException("Index out of bounds.");
			return s_Touch;
		}
		public static Vector3 mousePosition => new Vector3(s_Touch.position.x, s_Touch.position.y, 0);
		public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);
		/// <summary>
		/// An axis name that was never set gives 0 in this stub, unlike Unity, which throws an
		/// ArgumentException for an axis that is not set up in the Input Manager.
		/// </summary>
		public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static Vector3 acceleration { get; internal set; }

		// ---- host side ----
		internal static void HostTouch(Vector2 p) { s_Pos = p; s_PendingDown = true; s_PendingUp = false; }
		internal static void HostMove(Vector2 p) { s_Pos = p; }
		internal static void HostRelease() { if (s_Held || s_PendingDown) s_PendingUp = true; }
		internal static void HostKey(KeyCode k) { s_PendingKeys.Add(k); }
		internal static Vector2 HostPosition => s_Pos;

		// Turns what the host did since the last frame into this frame's touch and keys.
		internal static void BeginFrame()
		{
			s_KeysDown.Clear();
			s_KeysDown.UnionWith(s_PendingKeys);
			s_PendingKeys.Clear();
			if (s_PendingDown)
			{
				s_PendingDown = false; s_Held = true;
				s_Touch = new Touch { fingerId = 0, position = s_Pos, deltaPosition = Vector2.zero, phase = TouchPhase.Began, deltaTime = Time.deltaTime };
				s_TouchCount = 1;
			}
			else if (s_Held)
			{
				Vector2 delta = s_Pos - s_FramePos;
				TouchPhase phase = s_PendingUp ? TouchPhase.Ended : delta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary;
				if (s_PendingUp) { s_Held = false; s_PendingUp = false; }
				s_Touch = new Touch { fingerId = 0, position = s_Pos, deltaPosition = delta, phase = phase, deltaTime = Time.deltaTime };
				s_TouchCount = 1;
			}
			else s_TouchCount = 0;
			s_FramePos = s_Pos;
		}

		// OnMouseDown/OnMouseDrag/OnMouseUp to the behaviours of the collider under the finger.
		internal static void SendMouseMessages()
		{
			if (s_TouchCount == 0) return;
			if (s_Touch.phase == TouchPhase.Began)
			{
				s_MouseTarget = null;
				Camera cam = Camera.main;
				if (cam == null) return;
				Vector3 w = cam.ScreenToWorldPoint(new Vector3(s_Touch.position.x, s_Touch.position.y, 0));
				RaycastHit2D hit = Physics2D.Raycast(new Vector2(w.x, w.y), Vector2.zero, float.PositiveInfinity, Physics2D.DefaultRaycastLayers);
				if (hit.collider == null) return;
				s_MouseTarget = hit.collider.gameObject;
				Send("OnMouseDown");
			}
			else if (s_MouseTarget)
			{
				Send(s_Touch.phase == TouchPhase.Ended ? "OnMouseUp" : "OnMouseDrag");
				if (s_Touch.phase == TouchPhase.Ended) s_MouseTarget = null;
			}
		}
		static void Send(string message)
		{
			if (!s_MouseTarget || !s_MouseTarget.activeInHierarchy) return;
			foreach (Component c in s_MouseTarget.m_Components.ToArray())
				if (c is MonoBehaviour mb && mb.m_EnabledCalled) Messages.Call(mb, message);
		}

		internal static void Reset()
		{
			s_PendingDown = s_PendingUp = s_Held = false; s_TouchCount = 0; s_Touch = default;
			s_Pos = s_FramePos = Vector2.zero; s_PendingKeys.Clear(); s_KeysDown.Clear(); s_Axes.Clear();
			acceleration = Vector3.zero; s_MouseTarget = null;
		}
	}
}

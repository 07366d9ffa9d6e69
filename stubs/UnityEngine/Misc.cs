// Stand-in for assorted UnityEngine types (Debug, attributes, Animator, audio, particles, camera, rendering
// assets, AnimationCurve, Gizmos); the engine is not available here. Assets and players are plain holders of their values.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Write("log", message);
		public static void LogWarning(object message) => Write("warning", message);
		public static void LogError(object message) => Write("error", message);
		public static void LogException(Exception e) => Write("exception", Describe(e));

		static string Describe(Exception e)
		{
			// The first two frames outside the .NET libraries: where the game's code went wrong, and its caller.
			var frames = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("at ")).ToList();
			var own = frames.Where(l => !l.StartsWith("at System.") && !l.StartsWith("at Microsoft.")).Take(2).ToList();
			string at = string.Join(" <- ", own.Count > 0 ? own : frames.Take(1));
			return e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : "");
		}
		static void Write(string kind, object message)
		{
			// Line breaks in the message are escaped as a literal \n so each entry stays on one
			// output line, whereas Unity keeps multi-line messages as they are.
			string text = "[" + kind + "] " + (message == null ? "Null" : message is Object o && !o ? "null" : message.ToString()).Replace("\r\n", "\n").Replace("\n", "\\n");
			Console.Out.WriteLine(text);
			Host.RaiseLogged(text);
		}
	}

	// ---- attributes ----
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

	// ---- animation ----
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
		string m_State = "";
		public void Play(string stateName) => Play(stateName, -1, 0f);
		/// <summary>
		/// The layer and normalizedTime arguments are ignored here, whereas Unity starts the state
		/// at that time on that layer.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { m_State = stateName ?? ""; }
		/// <summary>
		/// Parameters are only stored here and no transition reads them, whereas in Unity they
		/// drive the state machine.
		/// </summary>
		public void SetBool(string name, bool value) => m_Params[name] = value;
		// States have no length here: the current one always reports that it has played through.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(m_State);
		public bool IsInTransition(int layerIndex) => false;
		public void Rebind() { m_State = ""; m_Params.Clear(); }
		public void StopPlayback() { }
	}
	public struct AnimatorStateInfo
	{
		readonly string m_Name;
		internal AnimatorStateInfo(string name) { m_Name = name; }
		public bool IsName(string name) => m_Name == name || (m_Name != null && name != null && name.EndsWith("." + m_Name));
		public float normalizedTime => 1f;
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];
		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		// Linear between keys, constant outside them; 0 without keys.
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return 0f;
			Keyframe[] k = keys.OrderBy(x => x.time).ToArray();
			if (time <= k[0].time) return k[0].value;
			for (int i = 1; i < k.Length; i++)
				if (time <= k[i].time)
				{
					float span = k[i].time - k[i - 1].time;
					return span <= 0 ? k[i].value : Mathf.LerpUnclamped(k[i - 1].value, k[i].value, (time - k[i - 1].time) / span);
				}
			return k[k.Length - 1].value;
		}
	}

	// ---- audio ----
	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound plays and no clip ever ends here, so isPlaying stays true until Stop; Unity
		/// clears it when a clip that does not loop finishes.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
	}
	public sealed class AudioListener : Behaviour { }

	// ---- particles ----
	public class ParticleSystem : Component
	{
		float m_Duration = 1f;
		public bool isPlaying { get; private set; }
		public MainModule main => new MainModule(this);
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public struct MainModule
		{
			readonly ParticleSystem m_System;
			internal MainModule(ParticleSystem ps) { m_System = ps; }
			public float duration { get => m_System.m_Duration; set => m_System.m_Duration = value; }
		}
	}

	// ---- rendering ----
	public class Material : Object
	{
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 offset) => m_Offsets[name] = offset;
	}
	public class Renderer : Component
	{
	}

	public class Texture : Object
	{
		internal int m_Width = 1, m_Height = 1;
		public virtual int width { get => m_Width; set => m_Width = value; }
		public virtual int height { get => m_Height; set => m_Height = value; }
	}
	public enum TextureFormat { RGBA32 = 4 }
	public sealed class Texture2D : Texture
	{
		byte[] m_Data = new byte[0];
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		// Keeps the encoded bytes; reads the size from a PNG header, else leaves it.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			m_Data = (byte[])data.Clone();
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return true;
		}
		/// <summary>
		/// Does nothing here, whereas Unity copies pixels from the active render target into the
		/// texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		// A minimal valid PNG header with this texture's size, followed by any bytes loaded into it.
		public byte[] EncodeToPNG()
		{
			var b = new List<byte> { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' };
			foreach (int v in new[] { m_Width, m_Height }) { b.Add((byte)(v >> 24)); b.Add((byte)(v >> 16)); b.Add((byte)(v >> 8)); b.Add((byte)v); }
			b.AddRange(new byte[] { 8, 6, 0, 0, 0 });
			return b.ToArray();
		}
	}
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }
		public static RenderTexture active { get; set; }
	}
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
}

namespace UnityEngine.U2D
{
	public class SpriteAtlas : Object
	{
		readonly Dictionary<string, Sprite> m_Sprites = new Dictionary<string, Sprite>();
		// Each name gets one blank sprite of that name.
		public Sprite GetSprite(string name)
		{
			// An unknown name still gives a sprite here, where Unity returns null; repeated calls
			// return the same object, where Unity gives a new clone each time.
			if (!m_Sprites.TryGetValue(name, out Sprite s)) m_Sprites[name] = s = new Sprite { name = name };
			return s;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
	}
}

// Stand-in for UnityEngine.Screen and Camera (the engine is not available here): a 1080x1920 portrait screen and
// orthographic cameras that map screen pixels to world units around the camera's position.
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; internal set; } = 1080;
		public static int height { get; internal set; } = 1920;
	}


	public class Camera : Behaviour
	{
		static GameObject s_Fallback;

		public float orthographicSize { get; set; } = 5f;
		public RenderTexture targetTexture { get; set; }
		public void Render() { }

		// The active camera tagged MainCamera or named "Main Camera", else any active camera, else a hidden default one at (0, 0, -10).
		public static Camera main
		{
			get
			{
				var cams = Engine.FindLive(typeof(Camera), false).Cast<Camera>().Where(c => c.enabled).ToList();
				Camera cam = cams.FirstOrDefault(c => c.tag == "MainCamera") ?? cams.FirstOrDefault(c => c.name == "Main Camera") ?? cams.FirstOrDefault();
				if (cam != null) return cam;
				if (!s_Fallback)
				{
					s_Fallback = new GameObject("Main Camera", false) { tag = "MainCamera" };
					s_Fallback.transform.localPosition = new Vector3(0, 0, -10);
					s_Fallback.Attach(typeof(Camera));
				}
				return s_Fallback.GetComponent<Camera>();
			}
		}
		internal static void Reset() { s_Fallback = null; }

		float UnitsPerPixel => 2f * orthographicSize / Screen.height;
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position; float u = UnitsPerPixel;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * u, c.y + (p.y - Screen.height / 2f) * u, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position; float u = UnitsPerPixel;
			return new Vector3((w.x - c.x) / u + Screen.width / 2f, (w.y - c.y) / u + Screen.height / 2f, w.z - c.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
		public Vector3 WorldToViewportPoint(Vector3 w) => ScreenToViewportPoint(WorldToScreenPoint(w));
	}
}

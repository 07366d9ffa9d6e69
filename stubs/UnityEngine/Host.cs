// Stand-in for the Unity player's host side (the engine is not available here): what the start program and tests call.
//
// Host API (namespace UnityEngine.StandIn, static class Host):
//   RegisterScene(name, buildIndex, params SceneEntry[])  add a scene to the build's scene table
//     E(path, components…)    an entry: the object at path ("/Canvas/Popups/PopupX"; missing parents are created)
//                             with these components; each component is a Type, a type name ("PopupSettings",
//                             project or engine type), a type name with field values as JSON
//                             ("ClawMovementBehaviour {\"speed\":2.5}", same rules as prefab "fields"), or
//                             "@<Resources path>" (the object is a copy of that prefab)
//     Off(path, components…)  the same, but the object starts inactive
//   LoadFirstScene()          load build index 0 now (Single)
//   RunFrames(n)              run n frames (Time.deltaTime = 0.02 s, one FixedUpdate per frame); stops once Quit is requested
//   RunSeconds(s)             run the frames covering s seconds of game time, and let at least s seconds of wall clock pass
//   Touch(x, y) / Move(x, y) / Release()   the finger, in screen pixels (1080x1920, origin bottom-left)
//   Key(name)                 a key pressed for one frame (KeyCode name: "Escape", "A", "D" …)
//   Tap("Type.Method", arg)   a handler of the live, active component of that type (the one whose button is on screen;
//                             "Type#2" = the second one), as the player reaches it: through a button (or toggle) that
//                             the scene wires to it (Button {"m_Handler": "Type.Method"}, several separated by commas;
//                             each runs on the nearest component of its type on the button's object or above it,
//                             else on the live one), of that same component, active, enabled and interactable; the
//                             click runs all its handlers (a toggle's click sets its isOn to arg, or flips it, and
//                             hands that value on).
//                             OnPointer…/OnMouse… handlers and an engine widget's members (InputField.set_text) are
//                             called on the active object itself; "StaticClass.Method" calls a static class's
//                             parameterless method (a developer tool no object holds). The method takes no parameter or
//                             one (arg converted to int/float/bool/string/enum; a PointerEventData gets the finger's
//                             position). Returns false if nothing was called.
//   Pause(paused)             OnApplicationPause(paused) to every live behaviour
//   Screen()                  the player's view as text (format below)
//   QuitRequested             Application.Quit was called (OnApplicationQuit has then been sent)
//   Logged                    event raised with every log line ("[log] …", "[warning] …", "[error] …", "[exception] …")
//   Reset()                   destroy everything silently and clear the stand-in's static state (scene table included)
//
// Screen(): one "# scene <name>" line per loaded scene (then "# DontDestroyOnLoad"), then one line per active object
// that holds a non-empty text (any component with a public string property "text", TMPro included; a Toggle shows
// "on"/"off"), a project MonoBehaviour or a wired button:  <indent by depth>/Path/To/Object [TypeA, TypeB] "text"; a wired
// button or toggle adds " -> Type.Method" (what a tap on it runs); an object with a Rigidbody2D (the claw, the machine's
// items) ends with its world position " @(x, y)".
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
	public sealed class SceneEntry
	{
		public string Path;
		public bool Active = true;
		public object[] Components = new object[0];
	}

	internal static class SceneTable
	{
		internal sealed class Entry { internal string name; internal int buildIndex; internal SceneEntry[] entries; }
		static readonly List<Entry> s_Scenes = new List<Entry>();
		internal static void Add(string name, int buildIndex, SceneEntry[] entries)
		{
			s_Scenes.RemoveAll(s => s.name == name || s.buildIndex == buildIndex);
			s_Scenes.Add(new Entry { name = name, buildIndex = buildIndex, entries = entries ?? new SceneEntry[0] });
		}
		internal static Entry Find(string name) => s_Scenes.FirstOrDefault(s => s.name == name);
		internal static Entry Find(int buildIndex) => s_Scenes.FirstOrDefault(s => s.buildIndex == buildIndex);
		internal static void Clear() => s_Scenes.Clear();

		// Creates the scene's objects (not yet live): entries, then field values, then serialized references.
		internal static void Build(SceneData data)
		{
			Entry entry = Find(data.name);
			var fields = new List<(Component, JObject)>();
			foreach (SceneEntry e in entry?.entries ?? new SceneEntry[0])
			{
				string[] parts = (e.Path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 0) continue;
				string prefab = e.Components.OfType<string>().FirstOrDefault(c => c.StartsWith("@"));
				GameObject go = Ensure(data, parts, prefab?.Substring(1));
				go.m_ActiveSelf = e.Active;
				foreach (object spec in e.Components)
				{
					if (spec is string s && s.StartsWith("@")) continue;
					Type t = spec as Type;
					JObject json = null;
					if (spec is string str)
					{
						int brace = str.IndexOf('{');
						string typeName = (brace >= 0 ? str.Substring(0, brace) : str).Trim();
						if (brace >= 0) json = JObject.Parse(str.Substring(brace));
						t = TypeIndex.Find(typeName);
						if (t == null) { Debug.LogWarning("Scene " + data.name + ": unknown component type '" + typeName + "'"); continue; }
					}
					if (t == null) continue;
					Component c = go.GetComponent(t) != null && (typeof(Transform).IsAssignableFrom(t)) ? go.transform : go.AttachWithRequired(t);
					if (json != null) fields.Add((c, json));
				}
			}
			foreach (var (c, json) in fields) Serialization.ApplyFields(c, json);
			References.s_Building = data.roots.ToList();
			try { foreach (GameObject root in data.roots.ToList()) References.BindHierarchy(root, false); }
			finally { References.s_Building = null; }
		}
		static GameObject Ensure(SceneData data, string[] parts, string prefab)
		{
			Transform parent = null;
			for (int i = 0; i < parts.Length; i++)
			{
				bool last = i == parts.Length - 1;
				Transform found = parent == null
					? data.roots.FirstOrDefault(r => r.name == parts[i])?.transform
					: parent.m_Children.FirstOrDefault(c => c.name == parts[i]);
				if (found == null)
				{
					GameObject go;
					if (last && prefab != null)
					{
						var template = Resources.Load(prefab, typeof(GameObject)) as GameObject;
						go = Serialization.CloneHierarchy(template, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
						go.name = parts[i];
					}
					else go = new GameObject(parts[i], false);
					if (parent == null) Engine.AddRoot(go, data); else go.transform.AttachTo(parent);
					found = go.transform;
				}
				parent = found;
			}
			return parent.gameObject;
		}
	}

	public static class Host
	{
		public static event Action<string> Logged;
		internal static void RaiseLogged(string line) => Logged?.Invoke(line);

		public static SceneEntry E(string path, params object[] components) => new SceneEntry { Path = path, Components = components };
		public static SceneEntry Off(string path, params object[] components) => new SceneEntry { Path = path, Components = components, Active = false };
		public static void RegisterScene(string name, int buildIndex, params SceneEntry[] entries) => SceneTable.Add(name, buildIndex, entries);

		public static void LoadFirstScene()
		{
			SceneTable.Entry e = SceneTable.Find(0);
			if (e == null) { Debug.LogError("No scene with build index 0 is registered"); return; }
			SceneManager.Activate(new SceneData { name = e.name, buildIndex = 0 }, LoadSceneMode.Single);
		}

		public static bool QuitRequested => Engine.QuitRequested;

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n && !Engine.QuitRequested; i++) OneFrame();
		}
		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Time.FrameStep - 1e-4);
			var clock = Stopwatch.StartNew();
			for (int i = 0; i < frames && !Engine.QuitRequested; i++)
			{
				OneFrame();
				double ahead = (i + 1) * Time.FrameStep - clock.Elapsed.TotalSeconds;
				if (ahead > 0.001) Thread.Sleep(TimeSpan.FromSeconds(ahead));
			}
		}
		static void OneFrame()
		{
			Engine.Frame();
			if (Engine.QuitRequested) Engine.SendApplicationQuit();
		}

		// ---- input ----
		public static void Touch(float x, float y) => Input.HostTouch(new Vector2(x, y));
		public static void Move(float x, float y) => Input.HostMove(new Vector2(x, y));
		public static void Release() => Input.HostRelease();
		public static bool Key(string name)
		{
			if (!Enum.TryParse(name, true, out KeyCode k)) { Debug.LogWarning("No key " + name); return false; }
			Input.HostKey(k);
			return true;
		}
		public static void Pause(bool paused) => Engine.SendApplicationPause(paused);

		// ---- tap a handler ----
		public static bool Tap(string target, string arg = null)
		{
			int dot = target?.LastIndexOf('.') ?? -1;
			if (dot <= 0) { Console.Out.WriteLine("[host] tap needs Type.Method"); return false; }
			string typePart = target.Substring(0, dot), method = target.Substring(dot + 1);
			int nth = 1, hash = typePart.IndexOf('#');
			if (hash >= 0) { int.TryParse(typePart.Substring(hash + 1), out nth); typePart = typePart.Substring(0, hash); }
			Type type = TypeIndex.Find(typePart);
			if (type == null) return TapStatic(typePart, method);
			string handler = typePart + "." + method;
			bool direct = method.StartsWith("OnPointer") || method.StartsWith("OnMouse") || References.IsEngineType(type);
			var live = Engine.FindLive(type, false).OfType<Component>().ToList();
			// without "#n", the one whose wired button is on screen (the one the player sees), else the first
			Component comp = hash < 0 && !direct ? live.FirstOrDefault(c => Clickable(Wired(handler, type, c)) != null) ?? live.FirstOrDefault()
				: live.Skip(Math.Max(nth, 1) - 1).FirstOrDefault();
			if (comp == null) { Console.Out.WriteLine("[host] no active " + typePart + (nth > 1 ? " #" + nth : "")); return false; }
			MethodInfo m = FindHandler(comp.GetType(), method, arg != null);
			if (m == null) { Console.Out.WriteLine("[host] " + comp.GetType().Name + " has no method " + method + " with 0 or 1 parameter"); return false; }
			// pointer and mouse handlers, and typing into an engine widget, take the finger on the object itself
			if (direct) return Call(comp, m, arg);
			// any other handler only through a button of this component that the scene wires to it
			var wired = Wired(handler, type, comp);
			UI.Selectable button = Clickable(wired);
			if (button == null)
			{
				Console.Out.WriteLine("[host] the button for " + handler + (wired.Any(b => b.gameObject.activeInHierarchy) ? " is not interactable" : " is not on screen"));
				return false;
			}
			// a toggle's click sets it to the value given (flips it when none is) and hands its new value to the handlers
			if (button is UI.Toggle toggle) arg = (toggle.isOn = arg == null ? !toggle.isOn : bool.Parse(arg)).ToString();
			// the button's click runs every handler wired to it, in order
			foreach (string h in Handlers(button))
			{
				int d = h.LastIndexOf('.');
				Type t = TypeIndex.Find(h.Substring(0, d));
				Component on = t == null ? null : Target(button, t);
				MethodInfo hm = on == null ? null : FindHandler(on.GetType(), h.Substring(d + 1), arg != null);
				if (hm == null) { Console.Out.WriteLine("[host] no " + h + " above " + button.transform.Path); continue; }
				if (!Call(on, hm, arg)) return false;
			}
			return true;
		}
		// The buttons wired to handler whose target is comp, and the first of them on screen, enabled and interactable.
		static List<UI.Selectable> Wired(string handler, Type type, Component comp) => Engine.FindLive(typeof(UI.Selectable), true).Cast<UI.Selectable>()
			.Where(b => Handlers(b).Contains(handler) && Target(b, type) == comp).ToList();
		static UI.Selectable Clickable(List<UI.Selectable> wired) => wired.FirstOrDefault(b => b.gameObject.activeInHierarchy && b.enabled && b.interactable);
		// The handlers a button's click calls ("Type.Method", several separated by commas).
		static string[] Handlers(UI.Selectable b) => (b.m_Handler ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
		// A wired handler's component: the nearest one of its type on the button's object or above it, else the live one
		// (active first), as a serialized reference is bound.
		static Component Target(UI.Selectable b, Type type)
		{
			for (Transform t = b.transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return Engine.FindLive(type, false).Concat(Engine.FindLive(type, true)).OfType<Component>().FirstOrDefault();
		}
		static bool Call(Component comp, MethodInfo m, string arg)
		{
			object[] args;
			try { args = m.GetParameters().Select(p => Convert(arg, p)).ToArray(); }
			catch (Exception e) { Console.Out.WriteLine("[host] bad argument '" + arg + "': " + e.Message); return false; }
			try { m.Invoke(comp, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			return true;
		}
		// A static class's handler (a developer tool no scene object holds) is called directly.
		static bool TapStatic(string typeName, string method)
		{
			MethodInfo m = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetTypes())
				.Where(t => t.Name == typeName && t.IsAbstract && t.IsSealed)
				.Select(t => t.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)).FirstOrDefault(x => x != null);
			if (m == null) { Console.Out.WriteLine("[host] no component type " + typeName); return false; }
			try { m.Invoke(null, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			return true;
		}
		static MethodInfo FindHandler(Type type, string name, bool hasArg)
		{
			var all = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				all.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => (x.Name == name || x.Name.EndsWith("." + name)) && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition));
			return all.OrderBy(x => x.GetParameters().Length == (hasArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
		}
		static object Convert(string arg, ParameterInfo p)
		{
			Type t = p.ParameterType;
			if (t == typeof(PointerEventData))
				return new PointerEventData(EventSystem.current) { position = Input.HostPosition };
			if (arg == null) return p.HasDefaultValue ? p.DefaultValue : (t.IsValueType ? Activator.CreateInstance(t) : null);
			if (t == typeof(string)) return arg;
			if (t.IsEnum) return Enum.Parse(t, arg, true);
			return System.Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
		}

		// ---- the screen ----
		public static string Screen()
		{
			var sb = new StringBuilder();
			foreach (SceneData s in Engine.Scenes.Where(x => x.live))
			{
				sb.Append("# scene ").Append(s.name).Append(s == Engine.ActiveScene ? " (active)" : "").Append('\n');
				foreach (GameObject r in s.roots.ToList()) Describe(r, 0, sb);
			}
			var ddol = Engine.LiveRoots().Where(g => g.m_Scene != null && !Engine.Scenes.Contains(g.m_Scene)).ToList();
			if (ddol.Count > 0)
			{
				sb.Append("# DontDestroyOnLoad\n");
				foreach (GameObject r in ddol) Describe(r, 0, sb);
			}
			return sb.ToString();
		}
		static void Describe(GameObject go, int depth, StringBuilder sb)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return;
			var types = new List<string>();
			var texts = new List<string>();
			foreach (Component c in go.m_Components)
			{
				if (c.m_Destroyed || (c is Behaviour b && !b.enabled)) continue;
				string text = null;
				try { text = c.GetType().GetProperty("text", BindingFlags.Instance | BindingFlags.Public, null, typeof(string), Type.EmptyTypes, null)?.GetValue(c) as string; }
				catch (Exception) { }
				if (c is UI.Toggle toggle) text = toggle.isOn ? "on" : "off";
				if (!string.IsNullOrEmpty(text)) { texts.Add(text.Replace("\n", "\\n")); types.Add(c.GetType().Name); }
				else if (c is MonoBehaviour && !References.IsEngineType(c.GetType())) types.Add(c.GetType().Name);
			}
			// what a tap on the object's button or toggle runs
			var clicks = go.m_Components.OfType<UI.Selectable>().Where(s => !s.m_Destroyed && s.enabled && Handlers(s).Length > 0)
				.Select(s => string.Join(", ", Handlers(s)) + (s.interactable ? "" : " (not interactable)")).ToList();
			if (types.Count == 0 && clicks.Count > 0) types.Add("Button");
			if (types.Count > 0)
			{
				sb.Append(' ', depth * 2).Append(go.transform.Path).Append(" [").Append(string.Join(", ", types)).Append(']');
				if (texts.Count > 0) sb.Append(" \"").Append(string.Join("\" \"", texts)).Append('"');
				if (clicks.Count > 0) sb.Append(" -> ").Append(string.Join("; ", clicks));
				if (go.GetComponent<Rigidbody2D>() != null) sb.Append(string.Format(CultureInfo.InvariantCulture, " @({0:0.00}, {1:0.00})", go.transform.position.x, go.transform.position.y));
				sb.Append('\n');
			}
			foreach (Transform child in go.transform.m_Children.ToList()) Describe(child.gameObject, depth + 1, sb);
		}

		public static void Reset()
		{
			Engine.Reset();
			SceneManager.Reset();
			SceneTable.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Application.Reset();
			Resources.Reset();
			Camera.Reset();
			Physics2D.Reset();
		}
	}
}

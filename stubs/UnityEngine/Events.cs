// Stand-in for UnityEngine.Events and UnityEngine.EventSystems (the engine is not available here): events keep their
// runtime listeners (not copied by Instantiate); pointer handlers are invoked by the host's taps.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> m_Listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => m_Listeners.Add(call);
		public void RemoveAllListeners() => m_Listeners.Clear();
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }

	public class EventSystem : UI.UIBehaviour
	{
		public static EventSystem current { get; set; }
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
		public Vector2 position { get; set; }
	}
}

// Namespaces the game's files import without using a member from them.
namespace UnityEngine.Networking { internal static class NamespaceAnchor { } }
namespace UnityEngine.Rendering { internal static class NamespaceAnchor { } }

// Stand-in for UnityEngine.UI and the Canvas/CanvasGroup components (the engine is not available here): the
// widgets hold their values; Button.onClick keeps its listeners.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		[SerializeField] bool m_Interactable = true, m_BlocksRaycasts = true;
		public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
	}

	/// <summary>
	/// Canvas has no members in this stub, while Unity's Canvas carries render mode, sorting and
	/// scaling settings.
	/// </summary>
	public sealed class Canvas : Behaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class UIBehaviour : MonoBehaviour
	{
		protected UIBehaviour() { }
	}

	public class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] Material m_Material;
		[SerializeField] bool m_RaycastTarget = true;
		protected Graphic() { }
		public virtual Color color { get => m_Color; set => m_Color = value; }
		public virtual Material material { get => m_Material; set => m_Material = value; }
		public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
	}

	public class MaskableGraphic : Graphic
	{
		protected MaskableGraphic() { }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);
		public Rect uvRect { get => m_UVRect; set => m_UVRect = value; }
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		// The handlers the scene wires to this button or toggle ("Type.Method", the inspector's persistent listeners; several
		// separated by commas): the start's tap reaches them only through a button that is on screen and interactable.
		[SerializeField] internal string m_Handler;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
	}

	public class Toggle : Selectable
	{
		[SerializeField] bool m_IsOn;
		/// <summary>
		/// Setting isOn here only stores the value, while Unity's Toggle also notifies its
		/// onValueChanged listeners and its toggle group.
		/// </summary>
		public bool isOn { get => m_IsOn; set => m_IsOn = value; }
	}

	public class Slider : Selectable
	{
		[SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
		// Kept within [minValue, maxValue].
		public virtual float value { get => m_Value; set => m_Value = Mathf.Clamp(value, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue)); }
	}

	public class InputField : Selectable
	{
		[SerializeField] string m_Text = "";
		public string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class CanvasScaler : UIBehaviour
	{
		[SerializeField] float m_MatchWidthOrHeight;
		public float matchWidthOrHeight { get => m_MatchWidthOrHeight; set => m_MatchWidthOrHeight = value; }
	}

	public abstract class LayoutGroup : UIBehaviour { }

	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] Vector2 m_CellSize = new Vector2(100, 100);
		public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
	}
}

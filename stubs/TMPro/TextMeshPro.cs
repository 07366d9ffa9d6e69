// Stand-in for TextMeshPro's text components (TMPro: TMP_Text, TextMeshPro, TextMeshProUGUI, TMP_InputField): they hold their text.
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : MonoBehaviour
	{
		[SerializeField] string m_text = "";
		public virtual string text { get => m_text; set => m_text = value ?? ""; }
	}

	public class TextMeshPro : TMP_Text { }

	public class TextMeshProUGUI : TMP_Text { }

	public class TMP_InputField : MonoBehaviour
	{
		[SerializeField] string m_Text = "";
		public string text { get => m_Text; set => m_Text = value ?? ""; }
	}
}

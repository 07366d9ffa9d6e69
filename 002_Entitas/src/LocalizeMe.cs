/*
 * Sits on a text object (a UI Text, a TextMeshProUGUI or a TextMeshPro) and shows the localized
 * text of textToLocalize on it. UpdateLocalizationKey sets the key and shows its text at once, so a
 * caller can read the text straight after; DoReplace shows the current key's text again (after a
 * language change, or after other code wrote over the label). A key set in the scene is shown when
 * the component starts; with no key the label keeps its own text.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LocalizeMe : MonoBehaviour
{
    internal static readonly List<LocalizeMe> live = new List<LocalizeMe>();

    public string textToLocalize;

    private void Awake()
    {
        live.Add(this);
    }

    private void Start()
    {
        if (!string.IsNullOrEmpty(textToLocalize))
        {
            DoReplace();
        }
    }

    private void OnDestroy()
    {
        live.Remove(this);
    }

    public void UpdateLocalizationKey(string key)
    {
        textToLocalize = key;
        DoReplace();
    }

    public void DoReplace()
    {
        string localizedText = LocalizationManager.GetLocalizationTextStatic(textToLocalize);

        Text text = GetComponent<Text>();
        if (text != null)
        {
            text.text = localizedText;
        }

        TextMeshProUGUI textMeshProUGUI = GetComponent<TextMeshProUGUI>();
        if (textMeshProUGUI != null)
        {
            textMeshProUGUI.text = localizedText;
        }

        TextMeshPro textMeshPro = GetComponent<TextMeshPro>();
        if (textMeshPro != null)
        {
            textMeshPro.text = localizedText;
        }
    }
}

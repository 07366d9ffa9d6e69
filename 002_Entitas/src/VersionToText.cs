/*
 * Writes "v" plus the version and platform name into the first text component found on this
 * object. It tries TextMeshPro, then TextMeshProUGUI, then legacy UI Text, and logs a warning if
 * there is none. Components are looked up in Awake so that Start can use them.
 */
using UnityEngine;
using TMPro;
using Jalvinix.Common;

public class VersionToText : MonoBehaviour
{
    private TextMeshPro textMeshPro;
    private TextMeshProUGUI textMeshProUI;
    private UnityEngine.UI.Text textUI;

    void Awake()
    {
        textMeshPro = GetComponent<TextMeshPro>();
        textMeshProUI = GetComponent<TextMeshProUGUI>();
        textUI = GetComponent<UnityEngine.UI.Text>();
    }

    void Start()
    {
        string platformName = Utils.GetPlatformName();
        
        string txt = "v" + Bow3Version.version + " - " + platformName;

        if (textMeshPro != null)
        {
            textMeshPro.text = txt;
        }
        else if (textMeshProUI != null)
        {
            textMeshProUI.text = txt;
        }else if (textUI != null)
        {
            textUI.text = txt;
        }
        else
        {
            Debug.LogWarning("No text field to show version number.");
        }

    }
}

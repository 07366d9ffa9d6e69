/*
 * Stores a URL, which can be replaced at runtime, and opens it with Application.OpenURL.
 */
using UnityEngine;

public class GoToWeb : MonoBehaviour
{
    public string webpage;

    public void OpenWebPage()
    {
        Application.OpenURL(webpage);
    }

    public void SetWebLink(string value)
    {
        webpage = value;
    }
}

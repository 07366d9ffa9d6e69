/*
 * Registers its own game object with the popup manager in Awake, so the list is built before any
 * Start runs.
 */
using UnityEngine;

public class PopupController : MonoBehaviour
{

    void Awake()
    {
        Singleton<PopupManager>.Instance.InitializePopupList(gameObject);
    }
}

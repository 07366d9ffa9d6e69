/*
 * Warns about low disk space. The localized template receives the free space reported by
 * DiskUtils.CheckAvailableSpace(true) as its first argument and the caller's freeSpace as its
 * second, and CloseClawbert quits the application.
 */
using SimpleDiskUtils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// DESCRIPTION: Asking available free disk space for Android and iOS devices.
/// </summary>
public class PopupFreeDiskSpaceController : MonoBehaviour
{
    [SerializeField] private GameObject popup;
    [SerializeField] private Text content;

    public void OpenPopup(int freeSpace)
    {
        content.text = string.Format(LocalizationManager.Instance.GetLocalizationText("popup_free_space_low_description"), DiskUtils.CheckAvailableSpace(true), freeSpace);
        popup.SetActive(true);
    }

    public void ClosePopup()
    {
        popup.SetActive(false);
    }

    public void CloseClawbert()
    {
        Application.Quit();
    }
}

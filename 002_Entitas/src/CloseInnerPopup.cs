/*
 * Hides the GameObject this component is on when ClosePopup is called.
 */
using UnityEngine;

public class CloseInnerPopup : MonoBehaviour
{
    public void ClosePopup()
    {
        gameObject.SetActive(false);
    }
}

/*
 * Offers show and hide helpers for UI events and a cross-promo trigger, and hides a chosen object
 * when Escape is pressed.
 */
using UnityEngine;

public class HideShowGO : MonoBehaviour
{
    public GameObject goToHideOnEscape;

    public void HideGameObject(GameObject go)
    {
        go.SetActive(false);
    }

    public void ShowGameObject(GameObject go)
    {
        go.SetActive(true);
    }

    public void ShowCrossPromo()
    {
        HyperCrossActions.instance.ShowCrossPromo();
    }

    void Update()
    {
        // activeSelf checks only this object's own flag, not whether its parents are active.
        if (Input.GetKeyDown (KeyCode.Escape) && 
            this.gameObject.activeSelf &&
            goToHideOnEscape != null)
        {
            goToHideOnEscape.SetActive(false);
        }
    }
}

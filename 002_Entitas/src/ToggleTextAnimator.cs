/*
 * Each Toggle call switches which of two Text objects is visible.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ToggleTextAnimator : MonoBehaviour {

    [SerializeField]
    private Text _textON;
    [SerializeField]
    private Text _textOff;

    /// <summary>
    /// Starts as true, so the first Toggle shows the off text and hides the on text, however the
    /// two were set up in the scene.
    /// </summary>
    private bool toggle = true;

    public void Toggle() {
        toggle = !toggle;

        if (toggle) {
            _textON.gameObject.SetActive(true);
            _textOff.gameObject.SetActive(false);
        } else {
            _textON.gameObject.SetActive(false);
            _textOff.gameObject.SetActive(true);
        }
    }
}

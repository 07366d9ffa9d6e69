/*
 * Plays an idle animation, and on click plays the explosion animation and shakes the scale;
 * DOComplete first finishes any shake that is still running.
 */
using DG.Tweening;
using UnityEngine;

public class FlyBehaviour : MonoBehaviour
{

    [SerializeField]
    private Animator _animator;

    void Start()
    {
        _animator.Play("flyidle");
    }

    void OnMouseDown()
    {
        _animator.Play("flyexplo");
        ShakeSkale();
    }

    private void ShakeSkale()
    {
        transform.DOComplete();
        transform.DOShakeScale(0.15f, 0.5f, 10, 90, true);
    }
}

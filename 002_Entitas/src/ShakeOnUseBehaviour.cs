/*
 * When the linked entity signals that it was used, plays the configured sound and shakes the
 * transform's scale; DOComplete finishes any earlier shake first so shakes don't stack.
 */
using DG.Tweening;
using UnityEngine;

public class ShakeOnUseBehaviour : BaseBehaviour, OnUsedListener
{
    [SerializeField]
    private string _sfxName;

    public float shakeStrength = 0.2f;
    public float duration = 0.15f;
        
    public override void Init()
    {
        _link.entity.AddOnUsedListener(this);
    }

    void OnUsedListener.OnUsed()
    {
        AudioManager.Instance.PlaySfx(_sfxName);
        ShakeSkale();
    }

    private void ShakeSkale()
    {
        transform.DOComplete();
        transform.DOShakeScale(duration, shakeStrength, 10, 90, true);
    }
}

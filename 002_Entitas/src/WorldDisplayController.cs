/*
 * Switches a land between a locked look (shader on) and an unlocked look (shader off), and plays a
 * timed unlock effect. The ApplyShader reference is resolved lazily, so DisplayWorld works even if
 * it is called before Start has run. The unlock sequence fades a flash image in and swaps the land
 * to its revealed state while the flash is opaque. It then shows confetti, plays sounds, fades the
 * flash out, waits briefly and calls back the caller. A debug toggle alternates between playing
 * that sequence and resetting to the locked state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows worlds with the silhouette effect.
/// </summary>

public class WorldDisplayController : MonoBehaviour
{
    [SerializeField] private GameObject landContainer;
    [SerializeField] private ApplyShader shaderController;
    [SerializeField] private GameObject flash;
    [SerializeField] private GameObject confetti;
    /// <summary>
    /// Resolved shader controller; stays null until Start or the first DisplayWorld call fills it.
    /// </summary>
    private ApplyShader applyShader;

    /// <summary>
    /// Flipped on every DebugUnlockWithFanfare call, so successive calls alternate between
    /// unlocking and relocking.
    /// </summary>
    private bool debugUsed = false;

    void Start()
    {
        if (applyShader == null)
            GetApplyShader();
    }

    /// <summary>
    /// Prefers the inspector-assigned shaderController and falls back to the ApplyShader on
    /// landContainer only when none is set.
    /// </summary>
    private void GetApplyShader()
    {
        if (shaderController != null)
            applyShader = shaderController;
        else
            applyShader = landContainer.GetComponent<ApplyShader>();
    }

    /// <summary>
    /// Locked worlds get the shader effect (HasShader(true)); unlocked ones have it switched off.
    /// </summary>
    public void DisplayWorld(bool isUnlocked)
    {
        if (applyShader == null)
            GetApplyShader();

        if (isUnlocked)
        {
            applyShader.HasShader(false);
        }
        else
        {
            applyShader.HasShader(true);
        }
    }

    public void UnlockWorldWithFanfare(System.Action onFinishAnimations)
    {
        DoSmoothAnimation(onFinishAnimations);
    }

    private void DoSmoothAnimation(System.Action onFinishAnimations)
    {
        // Timeline: the flash fades to full over 0.9s, the reveal callback runs, the flash fades
        // out over 1.3s, then 0.6s of pause, then onFinishAnimations, for about 2.8s in total.
        Sequence sequence = DOTween.Sequence();
        sequence.SetLoops(1);

        flash.SetActive(true);
        var flashImage = flash.GetComponent<Image>();

        var tweenerFade1 = flashImage.DOFade(1, .9f);
        sequence.Append(tweenerFade1);

        // Runs at the moment the flash is fully opaque, so the change from shaded to revealed land
        // is hidden behind it.
        sequence.AppendCallback(() =>
        {
            DisplayWorld(true);
            applyShader.HasShader(false);
            applyShader.Remove();
            confetti.SetActive(true);
            AudioManager.Instance.PlaySfx("EggHatching");
            AudioManager.Instance.EaseMusicPlayback();
        });

        var tweenerFade2 = flashImage.DOFade(0, 1.3f);
        sequence.Append(tweenerFade2);

        sequence.AppendInterval(.6f);

        // With a null callback the sequence still plays, but nothing is notified when it ends.
        if (onFinishAnimations != null)
            sequence.AppendCallback(() => onFinishAnimations());

        sequence.Play();
    }

    private void DoFlashyAnimation(System.Action onFinishAnimations)
    {
        Sequence sequence = DOTween.Sequence();
        sequence.SetLoops(1);

        var tweenerShake = landContainer.transform.DOShakeScale(.9f, 1, 20, 90, true);
        sequence.Append(tweenerShake);

        sequence.AppendCallback(() => flash.SetActive(true));
        sequence.AppendInterval(.1f);

        sequence.AppendCallback(() => flash.SetActive(false));
        sequence.AppendInterval(.1f);

        sequence.AppendCallback(() => flash.SetActive(true));
        sequence.AppendInterval(.1f);

        sequence.AppendCallback(() => flash.SetActive(false));
        sequence.AppendInterval(.31f);

        sequence.AppendCallback(() =>
        {
            DisplayWorld(true);
            confetti.SetActive(true);
            flash.SetActive(false);
            AudioManager.Instance.PlaySfx("EggHatching");
        });
        sequence.AppendInterval(.6f);

        if (onFinishAnimations != null)
            sequence.AppendCallback(() => onFinishAnimations());

        sequence.Play();
    }

    /// <summary>
    /// The first call plays the unlock with no callback; the next call hides the shader state,
    /// confetti and flash to return to the locked look.
    /// </summary>
    public void DebugUnlockWithFanfare()
    {
        if (debugUsed)
        {
            DisplayWorld(false);
            confetti.SetActive(false);
            flash.SetActive(false);
        }
        else
            UnlockWorldWithFanfare(null);

        debugUsed = !debugUsed;
    }
}

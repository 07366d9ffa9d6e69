/*
 * One tappable puzzle piece. Init sets its look and interactivity from a PuzzlePieceState, and
 * OnPieceTap plays the unlock, marks it discovered and invokes the owner's callback. Animation
 * requests made while the object is inactive are stored and replayed in OnEnable. A hint finger
 * can be created, reused and destroyed on demand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PuzzlePieceController : MonoBehaviour
{
    [SerializeField] CanvasGroup _canvasGroup = null;
    [SerializeField] Animator _animator = null;
    [SerializeField] Button _button = null;
    [SerializeField] Image _buttonImage = null;
    [SerializeField] ParticleSystem particles = null;

    [SerializeField] Transform fingerReference = null;

    private Action _onTap;

    /// <summary>
    /// Null until the first Init, so the first Init always applies even if it repeats a state.
    /// </summary>
    private PuzzlePieceState? _currentState = null;

    private string _animationNameToPlayOnEnable;

    private const string _fingerPrefab = "UI/FingerTap";

    private GameObject _teachingFingerGO;

    /// <summary>
    /// Objects switched off whenever the piece is in the DISCOVERED state, at Init and again on
    /// disable.
    /// </summary>
    [SerializeField] List<GameObject> _GOSToDisableOnDiscover = new List<GameObject>();

    private void Awake()
    {
        if (_canvasGroup == null)
        {
            _canvasGroup = GetComponent<CanvasGroup>();
        }

        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }


    }

    /// <summary>
    /// A repeated identical state is skipped, except READY_TO_DISCOVER, which re-applies so a fresh
    /// tap callback is stored on every refresh.
    /// </summary>
    public void Init(PuzzlePieceState state, Action onTap = null)
    {
        if (_currentState != null && _currentState.Value == state && state != PuzzlePieceState.READY_TO_DISCOVER)
        {
            return;
        }

        _currentState = state;

        if (state == PuzzlePieceState.READY_TO_DISCOVER)
        {
            _onTap = onTap;

            _canvasGroup.alpha = 1;

            SetPieceAsTappable(true);

            PlayPieceAnimation("Hover");
        }
        else
        {
            _onTap = null;
            SetPieceAsTappable(false);
            StopPieceAnimation();

            // Discovered pieces become fully transparent; NONE pieces stay opaque but cannot be
            // tapped.
            _canvasGroup.alpha = state == PuzzlePieceState.DISCOVERED ? 0 : 1;

            if (_currentState == PuzzlePieceState.DISCOVERED)
            {
                HideImagesOnDiscover();
            }
        }
    }

    void HideImagesOnDiscover()
    {
        foreach (GameObject item in _GOSToDisableOnDiscover)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// If the object is inactive, the name is stored for OnEnable instead of being played now; the
    /// Animator is enabled either way.
    /// </summary>
    public void PlayPieceAnimation(string animationName)
    {
        _animator.enabled = true;

        if (!gameObject.activeInHierarchy)
        {
            _animationNameToPlayOnEnable = animationName;
        }
        else
        {
            _animator.Play(animationName);
        }
    }

    /// <summary>
    /// Also drops any stored animation, so a stopped piece does not resume on enable.
    /// </summary>
    public void StopPieceAnimation()
    {
        _animationNameToPlayOnEnable = null;
        _animator.StopPlayback();
        _animator.enabled = false;
    }

    void OnEnable()
    {
        // A stored "Idle" is not replayed.
        if (!string.IsNullOrEmpty(_animationNameToPlayOnEnable) && _animationNameToPlayOnEnable != "Idle")
        {
            PlayPieceAnimation(_animationNameToPlayOnEnable);
        }
    }

    void OnDisable()
    {
        DestroyTeachingFinger();
        StopPieceAnimation();

        if (_currentState == PuzzlePieceState.DISCOVERED)
        {
            HideImagesOnDiscover();
        }

        if (particles != null)
        {
            particles.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every input path is switched together: the canvas group raycasts, the button and the image
    /// raycast target.
    /// </summary>
    void SetPieceAsTappable(bool isTappable)
    {
        _canvasGroup.blocksRaycasts = isTappable;
        _canvasGroup.interactable = isTappable;
        _button.interactable = isTappable;
        _button.enabled = isTappable;
        _buttonImage.raycastTarget = isTappable;
    }

    /// <summary>
    /// The state is set to DISCOVERED before the callback, so the owner sees this piece as no
    /// longer ready.
    /// </summary>
    public void OnPieceTap()
    {
        PlayPieceAnimation("Unlock");

        SetPieceAsTappable(false);

        if (Singleton<AudioManager>.Instance != null)
        {
            Singleton<AudioManager>.Instance.PlaySfx("EggHatching", 1, false);
        }

        DestroyTeachingFinger();

        _currentState = PuzzlePieceState.DISCOVERED;

        if (_onTap != null)
            _onTap();
    }

    public bool IsTappable()
    {
        return _canvasGroup.interactable;
    }

    /// <summary>
    /// Returns NONE before the first Init.
    /// </summary>
    public PuzzlePieceState GetState()
    {
        if(_currentState == null)
        {
            return PuzzlePieceState.NONE;
        }
        return _currentState.Value;
    }

    /// <summary>
    /// Reuses an existing finger by reactivating it. A new one is moved to the piece's grandparent,
    /// keeping its world position, and made the last sibling so it draws after the other UI
    /// children there.
    /// </summary>
    public void InstantiateTeachingFinger()
    {
        if (_teachingFingerGO != null)
        {
            _teachingFingerGO.SetActive(true);
        }
        else
        {
            _teachingFingerGO = AssetHelper.InstantiateAsset(_fingerPrefab, fingerReference);
            _teachingFingerGO.transform.SetParent(transform.parent.parent);
            _teachingFingerGO.transform.SetAsLastSibling();
        }
    }

    public void DestroyTeachingFinger()
    {
        if(_teachingFingerGO != null)
        {
            Destroy(_teachingFingerGO);
            _teachingFingerGO = null;
        }
    }
}

/*
 * Shows a text bubble on the UI canvas that tracks another entity's view. Init finds the target
 * through the linked entity's targetEntityId, sets the text and the lifetime, starts the pop-in
 * and fade tweens, and launches a per-frame coroutine that maps the target's world position to a
 * canvas position. side records which half of the canvas the target sits in and is used to mirror
 * the bubble.
 */
using System.Collections;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public class FloatingMessageBehaviour : BaseBehaviour
{
    private RectTransform _canvasRect;
    private RectTransform _rectTransform;

    private CanvasGroup _canvasGroup;

    [SerializeField]
    private Text _text;

    private Vector3 _worldPosition;

    private Entity _target;

    private int side = 1;

    public override void Awake()
    {
        base.Awake();
        _rectTransform = gameObject.GetComponent<RectTransform>();
        _canvasRect = Contexts.sharedInstance.game.canvas.value.gameObject.GetComponent<RectTransform>();
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
    }

    public override void OnEnable() {
        base.OnEnable();
        // Each enable starts from zero scale and full opacity, so the tweens in Init always play
        // from the same state.
        transform.localScale = Vector3.zero;
        _canvasGroup.alpha = 1.0f;
    }

    public override void OnDisable() {
        base.OnDisable();
        StopCoroutine(FollowTarget());
    }

    public override void Init()
    {
        Entity target = Contexts.sharedInstance.game.GetEntityWithId(this._link.entity.targetEntityId.value);
        if (target == null)
        {
            _link.entity.IsDestroy(true);
            return;
        }

        _target = target;
        UpdatePosition(target);

        if (!_link.entity.hasLifeTime)
        {
            _link.entity.ReplaceLifeTime(4.0f); //DEFAULT LIFETIME
        }

        _text.text = _link.entity.text.value;
        // Text and root are both scaled by side, so on the left (side -1) the bubble flips while
        // the text, flipped twice, still reads normally.
        _text.transform.localScale = new Vector3(side, 1, 1);
        transform.DOScale(new Vector3(side, 1, 1), 0.2f).SetEase(Ease.OutBack);
        // The fade begins at 3 s and ends at 3.5 s, inside the 4 s default lifetime.
        _canvasGroup.DOFade(0, 0.5f).SetDelay(3.0f);
        StartCoroutine(FollowTarget());
    }

    IEnumerator FollowTarget()
    {
        while (true)
        {
            UpdatePosition(_target);
            yield return null;
        }
    }

    private void UpdatePosition(Entity target)
    {
        if (target == null)
        {
            return;
        }
        
        if (!target.hasView)
        {
            return;
        }

        _worldPosition = target.view.value.position;
        
        var position = CanvasUtility.WorldToViewPort(_worldPosition, _canvasRect);
        if (position.x > 0)
        {
            side = 1;
        }
        else
        {
            side = -1;
        }
        _rectTransform.anchoredPosition = position;
    }
}

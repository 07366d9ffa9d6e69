/*
 * Lifts the claw back after a grab. On the returning phase it stops physics and tweens straight to
 * the idle height over 2 s, keeping x, then switches the entity to the reward phase and makes the
 * body dynamic again.
 */
using DG.Tweening;
using UnityEngine;

public class ReturnClawBehaviour : BaseBehaviour, IReturningPhaseListener
{
    private Rigidbody2D _rigidBody;

    public override void Awake()
    {
        base.Awake();
        _rigidBody = GetComponent<Rigidbody2D>();
    }

    public override void Init()
    {
        this._link.entity.AddReturningPhaseListener(this);
    }

    public void ReturningPhase()
    {
        _rigidBody.isKinematic = true;
        _rigidBody.velocity = Vector3.zero;
        Vector2 idlePosition = new Vector2(transform.position.x, _link.entity.idlePosition.value.y);
        transform.DOMove(idlePosition, 2f).SetEase(Ease.InBack).OnComplete(AnimationCompleted);
    }

    void AnimationCompleted()
    {
        this._link.entity.IsReturningPhase(false);
        this._link.entity.IsRewardPhase(true);
        _rigidBody.isKinematic = false;
    }
}

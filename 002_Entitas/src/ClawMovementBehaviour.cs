/*
 * Drives the claw's Rigidbody2D through the moving, falling and grabbing phases, which are held as
 * flags on its linked entity. Init subscribes the component to phase notifications. The phase
 * callbacks switch the body between kinematic and dynamic and swap its collision layer, while
 * FixedUpdate pushes the body along the entity's direction or downward. A fall ends either on the
 * first collision or after secondsFalling seconds, and both paths stop the body and switch the
 * entity from falling to grabbing. timeStartFalling holds DateTime.MaxValue whenever no fall is
 * being timed.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClawMovementBehaviour : BaseBehaviour, IGrabButtonPressed, IMovingPhaseListener, IFallingPhaseListener, IInteractingPhaseListener
{
    [SerializeField]
    private LayerMask _movingLayer;

    [SerializeField]
    private LayerMask _grabbingLayer;

    [SerializeField]
    private float speed = 1.0f;

    [SerializeField]
    private float fallSpeed = 1.0f;

    private Rigidbody2D _rigidBody2d;

    [SerializeField]
    private double secondsFalling = 1.7f;

    private DateTime timeStartFalling = DateTime.MaxValue;

    public override void Awake()
    {
        base.Awake();
        _rigidBody2d = GetComponent<Rigidbody2D>();
    }

    public override void Init()
    {
        this._link.entity.AddGrabButtonPressedListener(this).AddMovingPhaseListener(this).AddFallingPhaseListener(this).AddInteractingPhaseListener(this);
    }

    void FixedUpdate()
    {
        if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            transform.localPosition = new Vector3(0, 1.5f, 1.702f);
        }

        // Steering force applies in both the moving and the interacting phase. Direction is
        // consumed here and zeroed below, so it must be written again before each physics step to
        // keep the claw moving.
        if (_link.entity.isMovingPhase || _link.entity.isInteractingPhase)
        {
            _rigidBody2d.AddForce(_link.entity.direction.value * speed);
        }

        if (_link.entity.isFallingPhase)
        {
            _rigidBody2d.AddForce(Vector3.down * fallSpeed);
        }

        _link.entity.direction.value = Vector3.zero;

        // While timeStartFalling is MaxValue the difference is negative, so this fires only during
        // a timed fall. For example, with secondsFalling at 1.7, a fall that has touched nothing
        // 1.7 s after FallingPhase is stopped here.
        if ((UnbiasedTime.Instance.Now() - timeStartFalling).TotalSeconds >= secondsFalling)
        {
            _rigidBody2d.isKinematic = true;
            _rigidBody2d.velocity = Vector3.zero;
            _link.entity.IsFallingPhase(false);
            if (!_link.entity.isGrabbingPhase)
            {
                _link.entity.IsGrabbingPhase(true);
            }

            timeStartFalling = DateTime.MaxValue;
        }
    }

    void IGrabButtonPressed.GrabButtonPressed()
    {
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (_link.entity.isFallingPhase)
        {
            _rigidBody2d.isKinematic = true;
            _rigidBody2d.velocity = Vector3.zero;
            _link.entity.IsFallingPhase(false);
            if (!_link.entity.isGrabbingPhase)
            {
                _link.entity.IsGrabbingPhase(true);
            }

            timeStartFalling = DateTime.MaxValue;

            if (AudioManager.Instance != null)
            {
                AudioManager.Instance.PlaySfx("Claw");
            }
        }
    }

    #region Moving Phase

    public void MovingPhase()
    {
        _rigidBody2d.isKinematic = false;
        _rigidBody2d.velocity = Vector3.zero;
        gameObject.layer = LayerMask.NameToLayer("MovingClaw");
    }

    #endregion


    #region Falling Phase

    public void FallingPhase()
    {
        _rigidBody2d.velocity = Vector3.zero;
        gameObject.layer = LayerMask.NameToLayer("GrabbingClaw");
        _link.entity.direction.value = new Vector3(_link.entity.direction.value.x, -1, 0);
        timeStartFalling = UnbiasedTime.Instance.Now();
    }

    #endregion

    #region Interacting

    void IInteractingPhaseListener.InteractingPhase()
    {
        _rigidBody2d.isKinematic = false;
        _rigidBody2d.velocity = Vector3.zero;
        gameObject.layer = LayerMask.NameToLayer("MovingClaw");
    }

    #endregion
}

/*
 * Plays claw animator states for the game's grabbing, falling, moving and interacting phases. Init
 * creates a separate entity in the shared game context that registers this behaviour for all four
 * phases. That entity carries the linked entity's id as its ParentEntityId.
 */
using UnityEngine;

public class ClawAnimationsBehaviour : BaseBehaviour, IGrabbingPhaseListener, IFallingPhaseListener, IMovingPhaseListener, IInteractingPhaseListener
{
    // Reference to the animator
    [SerializeField]
    private Animator _animator;

    public override void Init()
    {
        var e = Entitas.Contexts.sharedInstance.game.CreateEntity();
        e.AddGrabbingPhaseListener(this);
        e.AddFallingPhaseListener(this);
        e.AddMovingPhaseListener(this);
        e.AddInteractingPhaseListener(this);
        e.AddParentEntityId(_link.entity.entityId.value);
    }

    public void GrabbingPhase()
    {
        _animator.Play("Claw_01_Close");
    }

    public void FallingPhase()
    {
        _animator.Play("Claw_01_Open");
    }

    public void MovingPhase()
    {
        _animator.Play("Claw_01_Idle");
    }

    /// <summary>
    /// Implemented explicitly, so unlike the other three handlers it is reachable only through the
    /// IInteractingPhaseListener interface.
    /// </summary>
    void IInteractingPhaseListener.InteractingPhase()
    {
        _animator.Play("Claw_01_holding");
    }
}

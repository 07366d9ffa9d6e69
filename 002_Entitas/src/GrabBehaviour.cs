/*
 * Performs the claw's grab when its entity enters the grabbing phase. It finds item entities
 * inside a circle around grabbingPoint, takes the first one if it is not already grabbed, raises
 * the matching egg, gem, coin or pinata events, and pulls the item to the grab point. After 0.8 s
 * it switches the claw to the returning phase. Init registers the listener and publishes
 * grabbingPoint as the entity's grabbing position.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Entitas;

public class GrabBehaviour : BaseBehaviour, IGrabbingPhaseListener
{
    public delegate void GrabEgg();

    public event GrabEgg OnGrabEgg;

    public delegate void GrabGem();

    public event GrabGem OnGrabGem;

    public delegate void GrabCoin();

    public event GrabCoin OnGrabCoin;

    public delegate void GrabPinata();

    public event GrabPinata OnGrabPinata;

    [SerializeField]
    private Transform grabbingPoint;

    [SerializeField]
    private float grabRange = 0.5f;

    Collider2D[] _collidersInRange;

    public override void Init()
    {
        _link.entity.AddGrabbingPhaseListener(this).AddGrabbingPosition(grabbingPoint);
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawSphere(this.grabbingPoint.position, grabRange);
    }

    #region Grabbing Phase

    public void GrabbingPhase()
    {
        _collidersInRange = Physics2D.OverlapCircleAll(grabbingPoint.position, grabRange);
        List<Entity> possibleTargets = new List<Entity>();
        for(int i = 0; i < _collidersInRange.Length; i++)
        {
            var entityLink = _collidersInRange[i].GetComponent<EntityLink>();
            if(entityLink != null && entityLink.entity.isItem)
            {
                possibleTargets.Add(entityLink.entity);
            }
        }

        if(possibleTargets.Count > 0)
        {
            // Only the first item in the overlap result is considered; if that one is already
            // grabbed, nothing is taken, even when other items are in range.
            Entity target = possibleTargets[0];
            if(!target.isGrabbed)
            {
                if(target.isEgg && OnGrabEgg != null)
                {
                    OnGrabEgg();
                }

                if(target.isGem && OnGrabGem != null)
                {
                    OnGrabGem();
                }

                if (target.isCoin && OnGrabCoin != null)
                {
                    OnGrabCoin();
                }

                if (target.isPinata && OnGrabPinata != null)
                {
                    OnGrabPinata();
                }

                // The Grabbed flag is set after 0.3 s, the same length as the move tween below,
                // while the body turns kinematic at once so physics does not fight the tween.
                StartCoroutine(SetGrabbed(target));
                target.rigidBody2D.value.isKinematic = true;
                target.rigidBody2D.value.DOMove(grabbingPoint.position, 0.3f).SetEase(Ease.OutBack);
            }
        }
        // This runs whether or not anything was grabbed, so an empty grab still returns.
        StartCoroutine(WaitingTime());
    }

    private IEnumerator WaitingTime()
    {
        yield return new WaitForSeconds(0.8f);
        this._link.entity.IsGrabbingPhase(false);
        this._link.entity.IsReturningPhase(true);
    }

    private IEnumerator SetGrabbed(Entity target)
    {
        yield return new WaitForSeconds(0.3f);
        target.IsGrabbed(true);
    }

    #endregion
}

/*
 * Reports every 2D collision of this object as a new input entity that carries this object's
 * entity id and the Collision2D.
 */
using DG.Tweening;
using Entitas;
using UnityEngine;

public class CollisionEmiterBehaviour : BaseBehaviour
{
    public override void Init()
    {
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Contexts.sharedInstance.input.CreateEntity().AddCollision(_link.entity.entityId.value, collision);
    }
}

/*
 * Ties a GameObject to one Entitas entity and its context, retaining the entity with the link as
 * owner until Unlink releases it. The extension methods find or add the component on a GameObject
 * and forward the call to it.
 */
using System;
using Entitas;
using UnityEngine;

public class EntityLink : MonoBehaviour
{
    Entity _entity;

    Context _context;

    public Entity entity
    {
        get
        {
            return _entity;
        }
    }

    public Context context
    {
        get
        {
            return _context;
        }
    }

    /// <summary>
    /// Linking twice without an Unlink in between throws, so each link holds at most one retain on
    /// its entity.
    /// </summary>
    public void Link(Entity entity, Context context)
    {
        if (_entity != null)
            throw new Exception("EntityLink is already linked to " + _entity + "!");

        this._entity = entity;
        this._context = context;
        _entity.Retain(this);
    }

    public void Unlink()
    {
        if (_entity == null)
            throw new Exception("EntityLink is already unlinked!");

        _entity.Release(this);
        _entity = null;
        _context = null;
    }
}

public static class EntityLinkExtension
{
    public static EntityLink GetEntityLink(this GameObject gameObject)
    {
        return gameObject.GetComponent<EntityLink>();
    }

    /// <summary>
    /// Reuses an existing EntityLink component, so relinking the same GameObject needs an Unlink
    /// first.
    /// </summary>
    public static EntityLink Link(this GameObject gameObject, Entity entity, Context context)
    {
        var entityLink = gameObject.GetEntityLink();
        if (entityLink == null)
        {
            entityLink = gameObject.AddComponent<EntityLink>();
        }

        entityLink.Link(entity, context);

        return entityLink;
    }

    public static void Unlink(this GameObject gameObject)
    {
        gameObject.GetEntityLink().Unlink();
    }
}

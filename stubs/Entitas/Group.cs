// Stand-in for the Entitas ECS runtime (Group, GroupEvent, GroupChanged).
using System;
using System.Collections.Generic;

namespace Entitas;

public enum GroupEvent {
    Added,
    Removed,
    AddedOrRemoved
}

public delegate void GroupChanged(Group group, Entity entity, int index, IComponent component);

public class Group {

    public event GroupChanged OnEntityAdded;
    public event GroupChanged OnEntityRemoved;

    public IMatcher matcher { get; private set; }

    readonly List<Entity> _entities = new List<Entity>();
    readonly HashSet<Entity> _entitySet = new HashSet<Entity>();
    Entity[] _entitiesCache;

    public Group(IMatcher matcher) {
        this.matcher = matcher;
    }

    // A snapshot: changes to the group while the caller iterates do not affect the returned array.
    public Entity[] GetEntities() {
        if (_entitiesCache == null) {
            _entitiesCache = _entities.ToArray();
        }
        return _entitiesCache;
    }

    public Entity GetSingleEntity() {
        if (_entities.Count > 1) {
            throw new InvalidOperationException("Group " + matcher + " holds " + _entities.Count + " entities where one is expected.");
        }
        return _entities.Count == 1 ? _entities[0] : null;
    }

    public override string ToString() {
        return "Group(" + matcher + ")";
    }

    internal void HandleEntitySilently(Entity entity) {
        if (matcher.Matches(entity)) {
            add(entity);
        } else {
            remove(entity);
        }
    }

    internal void HandleEntity(Entity entity, int index, IComponent component) {
        if (matcher.Matches(entity)) {
            if (add(entity) && OnEntityAdded != null) {
                OnEntityAdded(this, entity, index, component);
            }
        } else if (remove(entity) && OnEntityRemoved != null) {
            OnEntityRemoved(this, entity, index, component);
        }
    }

    /// <summary>
    /// Entitas also raises OnEntityUpdated after the removed and added events; this stub has no
    /// such event.
    /// </summary>
    internal void UpdateEntity(Entity entity, int index, IComponent previous, IComponent component) {
        if (_entitySet.Contains(entity)) {
            if (OnEntityRemoved != null) {
                OnEntityRemoved(this, entity, index, previous);
            }
            if (OnEntityAdded != null) {
                OnEntityAdded(this, entity, index, component);
            }
        }
    }

    internal void RemoveAllEventHandlers() {
        OnEntityAdded = null;
        OnEntityRemoved = null;
    }

    internal void RemoveAllEntitiesSilently() {
        foreach (var entity in _entities.ToArray()) {
            remove(entity);
        }
    }

    bool add(Entity entity) {
        if (!_entitySet.Add(entity)) {
            return false;
        }
        _entities.Add(entity);
        _entitiesCache = null;
        entity.Retain(this);
        return true;
    }

    bool remove(Entity entity) {
        if (!_entitySet.Remove(entity)) {
            return false;
        }
        _entities.Remove(entity);
        _entitiesCache = null;
        entity.Release(this);
        return true;
    }
}

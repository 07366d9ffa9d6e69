// Stand-in for the Entitas ECS runtime (IEntityIndex, PrimaryEntityIndex: one entity per key, kept in step with a group).
using System;
using System.Collections.Generic;

namespace Entitas;

public interface IEntityIndex {
    void Deactivate();
}

public class PrimaryEntityIndex<T> : IEntityIndex {

    readonly Group _group;
    readonly Func<Entity, IComponent, T> _getKey;
    readonly Dictionary<T, Entity> _index = new Dictionary<T, Entity>();

    public PrimaryEntityIndex(Group group, Func<Entity, IComponent, T> getKey) {
        _group = group;
        _getKey = getKey;
        Activate();
    }

    // Indexes the group's current entities (their key read with a null component) and follows its events.
    public void Activate() {
        _group.OnEntityAdded -= onEntityAdded;
        _group.OnEntityRemoved -= onEntityRemoved;
        _group.OnEntityAdded += onEntityAdded;
        _group.OnEntityRemoved += onEntityRemoved;
        foreach (var entity in _group.GetEntities()) {
            addEntity(_getKey(entity, null), entity);
        }
    }

    public void Deactivate() {
        _group.OnEntityAdded -= onEntityAdded;
        _group.OnEntityRemoved -= onEntityRemoved;
        foreach (var entity in _index.Values) {
            entity.Release(this);
        }
        _index.Clear();
    }

    public Entity TryGetEntity(T key) {
        Entity entity;
        return key != null && _index.TryGetValue(key, out entity) ? entity : null;
    }

    void onEntityAdded(Group group, Entity entity, int index, IComponent component) {
        addEntity(_getKey(entity, component), entity);
    }

    void onEntityRemoved(Group group, Entity entity, int index, IComponent component) {
        var key = _getKey(entity, component);
        Entity indexed;
        if (key != null && _index.TryGetValue(key, out indexed) && indexed == entity) {
            _index.Remove(key);
            entity.Release(this);
        }
    }

    // A key already taken passes to the newer entity (e.g. a new player made before the old one is destroyed).
    void addEntity(T key, Entity entity) {
        if (key == null) {
            return;
        }
        Entity previous;
        if (_index.TryGetValue(key, out previous)) {
            if (previous == entity) {
                return;
            }
            previous.Release(this);
        }
        _index[key] = entity;
        entity.Retain(this);
    }
}

// Stand-in for the Entitas ECS runtime (Context, ContextInfo, ContextExtension).
using System;
using System.Collections.Generic;

namespace Entitas;

public class ContextInfo {

    public readonly string name;
    public readonly string[] componentNames;
    public readonly Type[] componentTypes;

    public ContextInfo(string name, string[] componentNames, Type[] componentTypes) {
        this.name = name;
        this.componentNames = componentNames;
        this.componentTypes = componentTypes;
    }
}

public partial class Context {

    public int totalComponents { get; private set; }
    public ContextInfo contextInfo { get; private set; }
    public int count { get { return _entities.Count; } }

    readonly int _startCreationIndex;
    int _creationIndex;
    readonly List<Entity> _entities = new List<Entity>();
    readonly HashSet<Entity> _entitySet = new HashSet<Entity>();
    readonly Dictionary<IMatcher, Group> _groups = new Dictionary<IMatcher, Group>();
    readonly List<Group>[] _groupsForIndex;
    readonly Dictionary<string, IEntityIndex> _entityIndices = new Dictionary<string, IEntityIndex>();

    public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo) {
        this.totalComponents = totalComponents;
        this.contextInfo = contextInfo;
        _startCreationIndex = startCreationIndex;
        _creationIndex = startCreationIndex;
        _groupsForIndex = new List<Group>[totalComponents];
    }

    /// <summary>
    /// Always makes a new Entity, and nothing is raised. Entitas reuses destroyed entities from a
    /// pool when it has any, and raises OnEntityCreated.
    /// </summary>
    public Entity CreateEntity() {
        var entity = new Entity(this, _creationIndex++, totalComponents);
        _entities.Add(entity);
        _entitySet.Add(entity);
        entity.Retain(this);
        return entity;
    }

    public void DestroyEntity(Entity entity) {
        if (!_entitySet.Contains(entity)) {
            // This stub throws InvalidOperationException here and for the other context errors
            // below, where Entitas throws its own exception types.
            throw new InvalidOperationException("Context " + contextInfo.name + " does not contain " + entity + ".");
        }
        entity.Destroy();
        _entitySet.Remove(entity);
        _entities.Remove(entity);
        entity.Release(this);
    }

    /// <summary>
    /// Entitas throws when entities are still retained after it destroys them all; this stub makes
    /// no such check.
    /// </summary>
    public void DestroyAllEntities() {
        foreach (var entity in _entities.ToArray()) {
            DestroyEntity(entity);
        }
    }

    public bool HasEntity(Entity entity) {
        return _entitySet.Contains(entity);
    }

    // Equal matchers share one group; a new group is filled with the matching entities without events.
    public Group GetGroup(IMatcher matcher) {
        Group group;
        if (_groups.TryGetValue(matcher, out group)) {
            return group;
        }
        group = new Group(matcher);
        foreach (var entity in _entities) {
            group.HandleEntitySilently(entity);
        }
        _groups.Add(matcher, group);
        foreach (var index in matcher.indices) {
            if (index >= 0 && index < totalComponents) {
                if (_groupsForIndex[index] == null) {
                    _groupsForIndex[index] = new List<Group>();
                }
                _groupsForIndex[index].Add(group);
            }
        }
        return group;
    }

    public void ClearGroups() {
        foreach (var group in _groups.Values) {
            group.RemoveAllEventHandlers();
            group.RemoveAllEntitiesSilently();
        }
        _groups.Clear();
        for (int i = 0; i < _groupsForIndex.Length; i++) {
            _groupsForIndex[i] = null;
        }
    }

    public void AddEntityIndex(string name, IEntityIndex entityIndex) {
        if (_entityIndices.ContainsKey(name)) {
            throw new InvalidOperationException("Context " + contextInfo.name + " already has an entity index named " + name + ".");
        }
        _entityIndices.Add(name, entityIndex);
    }

    public IEntityIndex GetEntityIndex(string name) {
        IEntityIndex entityIndex;
        if (!_entityIndices.TryGetValue(name, out entityIndex)) {
            throw new InvalidOperationException("Context " + contextInfo.name + " has no entity index named " + name + ".");
        }
        return entityIndex;
    }

    public void DeactivateAndRemoveEntityIndices() {
        foreach (var entityIndex in _entityIndices.Values) {
            entityIndex.Deactivate();
        }
        _entityIndices.Clear();
    }

    public void Reset() {
        ClearGroups();
        DestroyAllEntities();
        _creationIndex = _startCreationIndex;
    }

    public override string ToString() {
        return contextInfo.name + " (" + count + " entities)";
    }

    internal void ComponentAddedOrRemoved(Entity entity, int index, IComponent component) {
        var groups = _groupsForIndex[index];
        if (groups != null) {
            foreach (var group in groups.ToArray()) {
                group.HandleEntity(entity, index, component);
            }
        }
    }

    internal void ComponentReplaced(Entity entity, int index, IComponent previous, IComponent component) {
        var groups = _groupsForIndex[index];
        if (groups != null) {
            foreach (var group in groups.ToArray()) {
                group.UpdateEntity(entity, index, previous, component);
            }
        }
    }
}

public static class ContextExtension {

    public static Collector CreateCollector(this Context context, IMatcher matcher, GroupEvent groupEvent = GroupEvent.Added) {
        return new Collector(context.GetGroup(matcher), groupEvent);
    }
}

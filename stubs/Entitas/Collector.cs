// Stand-in for the Entitas ECS runtime (Collector: gathers the entities that entered or left groups).
using System;
using System.Collections.Generic;

namespace Entitas;

public class Collector {

    public int count { get { return _collected.Count; } }
    /// <summary>
    /// This stub returns a List in insertion order, while Entitas's own Collector exposes its
    /// collected entities as a HashSet.
    /// </summary>
    public List<Entity> collectedEntities { get { return _collected; } }

    readonly Group[] _groups;
    readonly GroupEvent[] _groupEvents;
    readonly List<Entity> _collected = new List<Entity>();
    readonly HashSet<Entity> _collectedSet = new HashSet<Entity>();

    public Collector(Group group, GroupEvent groupEvent) : this(new[] { group }, new[] { groupEvent }) {
    }

    public Collector(Group[] groups, GroupEvent[] groupEvents) {
        if (groups.Length != groupEvents.Length) {
            // This stub throws ArgumentException, where Entitas throws its own CollectorException
            // for unbalanced counts.
            throw new ArgumentException("Collector needs one group event per group.");
        }
        _groups = groups;
        _groupEvents = groupEvents;
        Activate();
    }

    public void Activate() {
        for (int i = 0; i < _groups.Length; i++) {
            _groups[i].OnEntityAdded -= addEntity;
            _groups[i].OnEntityRemoved -= addEntity;
            if (_groupEvents[i] != GroupEvent.Removed) {
                _groups[i].OnEntityAdded += addEntity;
            }
            if (_groupEvents[i] != GroupEvent.Added) {
                _groups[i].OnEntityRemoved += addEntity;
            }
        }
    }

    public void Deactivate() {
        foreach (var group in _groups) {
            group.OnEntityAdded -= addEntity;
            group.OnEntityRemoved -= addEntity;
        }
        ClearCollectedEntities();
    }

    public void ClearCollectedEntities() {
        var collected = _collected.ToArray();
        _collected.Clear();
        _collectedSet.Clear();
        foreach (var entity in collected) {
            entity.Release(this);
        }
    }

    void addEntity(Group group, Entity entity, int index, IComponent component) {
        if (_collectedSet.Add(entity)) {
            _collected.Add(entity);
            entity.Retain(this);
        }
    }
}

// Stand-in for the Entitas ECS runtime (system interfaces, ReactiveSystem, Systems).
using System;
using System.Collections.Generic;

namespace Entitas;

public interface ISystem {
}

public interface IInitializeSystem : ISystem {
    void Initialize();
}

public interface IExecuteSystem : ISystem {
    void Execute();
}

public interface ICleanupSystem : ISystem {
    void Cleanup();
}

public interface ITearDownSystem : ISystem {
    void TearDown();
}

public interface IReactiveSystem : IExecuteSystem {
    void Activate();
    void Deactivate();
    void Clear();
}

// Collects from construction; Execute() takes the batch (clearing the collector first), keeps the
// entities that pass Filter now, and calls Execute(list) when any are left.
public abstract class ReactiveSystem : IReactiveSystem {

    readonly Collector _collector;
    readonly List<Entity> _buffer = new List<Entity>();

    protected ReactiveSystem(Context context) {
        _collector = GetTrigger(context);
    }

    protected ReactiveSystem(Collector collector) {
        _collector = collector;
    }

    protected abstract Collector GetTrigger(Context context);

    protected abstract bool Filter(Entity entity);

    protected abstract void Execute(List<Entity> entities);

    public void Activate() {
        _collector.Activate();
    }

    public void Deactivate() {
        _collector.Deactivate();
    }

    public void Clear() {
        _collector.ClearCollectedEntities();
    }

    /// <summary>
    /// Entitas filters first and retains only the passing entities, then clears the collector. Here
    /// the whole batch is retained and the collector is cleared before Filter runs.
    /// </summary>
    public void Execute() {
        if (_collector.count == 0) {
            return;
        }
        var batch = _collector.collectedEntities.ToArray();
        foreach (var entity in batch) {
            entity.Retain(this);
        }
        _collector.ClearCollectedEntities();
        try {
            foreach (var entity in batch) {
                if (Filter(entity)) {
                    _buffer.Add(entity);
                }
            }
            if (_buffer.Count != 0) {
                Execute(_buffer);
            }
        } finally {
            _buffer.Clear();
            foreach (var entity in batch) {
                entity.Release(this);
            }
        }
    }

    public override string ToString() {
        return GetType().Name;
    }
}

public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem {

    protected readonly List<ISystem> _systems = new List<ISystem>();

    public Systems() {
    }

    public virtual Systems Add(ISystem system) {
        _systems.Add(system);
        return this;
    }

    public virtual void Initialize() {
        each<IInitializeSystem>(system => system.Initialize());
    }

    public virtual void Execute() {
        each<IExecuteSystem>(system => system.Execute());
    }

    public virtual void Cleanup() {
        each<ICleanupSystem>(system => system.Cleanup());
    }

    public virtual void TearDown() {
        each<ITearDownSystem>(system => system.TearDown());
    }

    // Nested Systems pass these on to their own reactive systems.
    public void DeactivateReactiveSystems() {
        eachReactive(system => system.Deactivate(), nested => nested.DeactivateReactiveSystems());
    }

    public void ClearReactiveSystems() {
        eachReactive(system => system.Clear(), nested => nested.ClearReactiveSystems());
    }

    void each<T>(Action<T> action) where T : class {
        foreach (var system in _systems.ToArray()) {
            var typed = system as T;
            if (typed != null) {
                action(typed);
            }
        }
    }

    /// <summary>
    /// Handles all reactive systems before any nested Systems. Entitas handles each system in turn,
    /// in the order they were added.
    /// </summary>
    void eachReactive(Action<IReactiveSystem> action, Action<Systems> nestedAction) {
        each<IReactiveSystem>(action);
        each<Systems>(nestedAction);
    }
}

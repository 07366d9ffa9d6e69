// Stand-in for the Entitas ECS runtime (Entity: one class for every context, sized per context).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entitas;

public interface IComponent {
}

public delegate void EntityReleased(Entity entity);

public partial class Entity {

    public event EntityReleased OnEntityReleased;

    public int _creationIndex;
    public bool isEnabled { get; private set; }

    readonly Context _context;
    readonly IComponent[] _components;
    readonly HashSet<object> _owners = new HashSet<object>(ReferenceEqualityComparer.Instance);

    internal Entity(Context context, int creationIndex, int totalComponents) {
        _context = context;
        _creationIndex = creationIndex;
        _components = new IComponent[totalComponents];
        isEnabled = true;
    }

    public Entity AddComponent(int index, IComponent component) {
        ensureEnabled("AddComponent");
        if (HasComponent(index)) {
            throw new InvalidOperationException(this + " already has component " + componentName(index) + "; use Replace instead of Add.");
        }
        _components[index] = component;
        _context.ComponentAddedOrRemoved(this, index, component);
        return this;
    }

    public Entity RemoveComponent(int index) {
        ensureEnabled("RemoveComponent");
        if (!HasComponent(index)) {
            throw new InvalidOperationException(this + " has no component " + componentName(index) + " to remove.");
        }
        var previous = _components[index];
        _components[index] = null;
        _context.ComponentAddedOrRemoved(this, index, previous);
        return this;
    }

    // Replacing an existing component counts as removed-then-added for the groups that hold the entity.
    public Entity ReplaceComponent(int index, IComponent component) {
        ensureEnabled("ReplaceComponent");
        if (HasComponent(index)) {
            if (component == null) {
                return RemoveComponent(index);
            }
            var previous = _components[index];
            _components[index] = component;
            _context.ComponentReplaced(this, index, previous, component);
        } else if (component != null) {
            AddComponent(index, component);
        }
        return this;
    }

    /// <summary>
    /// An out-of-range index gives null here, and false in HasComponent. Entitas indexes the array
    /// directly, so it throws.
    /// </summary>
    public IComponent GetComponent(int index) {
        return index >= 0 && index < _components.Length ? _components[index] : null;
    }

    public bool HasComponent(int index) {
        return index >= 0 && index < _components.Length && _components[index] != null;
    }

    public bool HasComponents(int[] indices) {
        return indices.All(HasComponent);
    }

    public bool HasAnyComponent(int[] indices) {
        return indices.Any(HasComponent);
    }

    /// <summary>
    /// The index is ignored and a new instance is always made. Entitas takes one from that index's
    /// component pool when the pool has one.
    /// </summary>
    public T CreateComponent<T>(int index) where T : IComponent, new() {
        return new T();
    }

    /// <summary>
    /// Entitas throws EntityIsAlreadyRetainedByOwnerException here, and
    /// EntityIsNotRetainedByOwnerException in Release; this stub throws InvalidOperationException.
    /// </summary>
    public Entity Retain(object owner) {
        if (!_owners.Add(owner)) {
            throw new InvalidOperationException(this + " is already retained by " + owner + ".");
        }
        return this;
    }

    public void Release(object owner) {
        if (!_owners.Remove(owner)) {
            throw new InvalidOperationException(this + " is not retained by " + owner + ".");
        }
        if (_owners.Count == 0 && OnEntityReleased != null) {
            OnEntityReleased(this);
        }
    }

    // Removes every component (the groups see each removal) and disables the entity.
    internal void Destroy() {
        for (int i = 0; i < _components.Length; i++) {
            if (_components[i] != null) {
                RemoveComponent(i);
            }
        }
        isEnabled = false;
    }

    public override string ToString() {
        return "Entity_" + _creationIndex + "(" + string.Join(", ", Enumerable.Range(0, _components.Length).Where(HasComponent).Select(componentName)) + ")";
    }

    string componentName(int index) {
        var names = _context.contextInfo.componentNames;
        return names != null && index >= 0 && index < names.Length ? names[index] : index.ToString();
    }

    void ensureEnabled(string action) {
        if (!isEnabled) {
            throw new InvalidOperationException(action + " on destroyed " + this + ".");
        }
    }
}

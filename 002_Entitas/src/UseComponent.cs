/*
 * A Game-context component with no fields; it marks an entity by its presence alone.
 */
using Entitas;

[Game]
public class UseComponent : IComponent { }

/*
 * Flag for entities whose Position is a candidate item spawn location.
 */
using Entitas;

[Game]
public class SpawnPointComponent : IComponent { }

/*
 * Single-entity flag marking the current player, which is read through playerEntity.
 */
using Entitas;
using Entitas.CodeGenerator;

[Game, SingleEntity]
public class PlayerComponent : IComponent { }

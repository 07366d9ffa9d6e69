/*
 * Single-entity input flag whose entity also supplies the stick's viewport position.
 */
using Entitas;
using Entitas.CodeGenerator;

[Input, SingleEntity]
public class StickUsedComponent : IComponent { }

/*
 * World position copied onto the View by RenderPositionSystem.
 */
using Entitas;
using UnityEngine;

[Game]
public class PositionComponent : IComponent
{
    public Vector3 value;
}

/*
 * Movement direction vector, whose x ClawMovementSystem sets to +1 or -1.
 */
using Entitas;
using UnityEngine;

[Game]
public class DirectionComponent: IComponent
{
    public Vector3 value;
}

/*
 * Stores a Vector3 value as a game entity's idle position.
 */
using Entitas;
using UnityEngine;

[Game]
public class IdlePositionComponent :IComponent
{
    public Vector3 value;
}

/*
 * Stores a Transform value as a game entity's grabbing position.
 */
using Entitas;
using UnityEngine;

[Game]
public class GrabbingPositionComponent :IComponent
{
    public Transform value;
}

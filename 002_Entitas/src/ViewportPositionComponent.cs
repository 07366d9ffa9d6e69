/*
 * Belongs to both the Game and Input contexts and holds one Vector3 position.
 */
using Entitas;
using UnityEngine;

[Game]
[Input]
public class ViewportPositionComponent : IComponent
{
    public Vector3 value;
}

/*
 * Stored position and rotation, restored when an item gets its View.
 */
using Entitas;
using UnityEngine;

[Game]
public class SavedPositionComponent : IComponent
{
    public Vector3 position;
    public Quaternion rotation;
}

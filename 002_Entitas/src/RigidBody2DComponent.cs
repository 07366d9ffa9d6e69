/*
 * Unity Rigidbody2D that is switched to kinematic while the item is grabbed.
 */
using Entitas;
using UnityEngine;

[Game]
public class RigidBody2DComponent : IComponent
{
    public Rigidbody2D value;
}

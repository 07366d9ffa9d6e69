/*
 * Input component holding a Unity Collision2D together with an emiterId string.
 */
using Entitas;
using UnityEngine;

[Input]
public class CollisionComponent : IComponent
{
    public string emiterId;
    public Collision2D collision;
}

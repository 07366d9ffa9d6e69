/*
 * Screen position of a touch that moved at least 10 pixels this frame.
 */
using Entitas;
using UnityEngine;

[Input]
public class TouchMovedComponent : IComponent
{
    public Vector2 value;
}

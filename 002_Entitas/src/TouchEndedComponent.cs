/*
 * Screen position of a touch that ended this frame.
 */
using Entitas;
using UnityEngine;

[Input]
public class TouchEndedComponent : IComponent
{
    public Vector2 value;
}

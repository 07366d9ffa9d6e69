/*
 * Screen position of a touch that began this frame.
 */
using Entitas;
using UnityEngine;

[Input]
public class TouchBeganComponent : IComponent
{
    public Vector2 value;
}

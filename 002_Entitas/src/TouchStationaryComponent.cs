/*
 * Screen position of a stationary or slowly moving touch this frame.
 */
using Entitas;
using UnityEngine;

[Input]
public class TouchStationaryComponent : IComponent
{
    public Vector2 value;
}

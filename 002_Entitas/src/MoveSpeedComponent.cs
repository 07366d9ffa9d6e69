/*
 * Player movement speed; new players start at 0.1.
 */
using Entitas;

[Game]
public class MoveSpeedComponent : IComponent
{
    public float value;
}

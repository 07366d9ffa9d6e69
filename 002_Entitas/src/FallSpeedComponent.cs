/*
 * Float fall speed; grouped with position by the fall-speed system.
 */
using Entitas;

[Game]
public class FallSpeedComponent :IComponent
{
    public float value;
}

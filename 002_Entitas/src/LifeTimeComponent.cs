/*
 * Seconds left before LifeTimeSystem marks the entity for destruction.
 */
using Entitas;

[Game]
public class LifeTimeComponent : IComponent
{
    public float value;
}

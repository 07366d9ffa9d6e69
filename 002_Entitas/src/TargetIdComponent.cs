/*
 * Holds a string target id on a game entity.
 */
using Entitas;

[Game]
public class TargetIdComponent :IComponent
{
    public string value;
}

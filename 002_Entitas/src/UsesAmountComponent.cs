/*
 * A Game-context component holding one integer count in value.
 */
using Entitas;

[Game]
public class UsesAmountComponent : IComponent
{
    public int value;
}

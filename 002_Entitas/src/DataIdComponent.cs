/*
 * Id used to look up an item's egg, coin or gem data.
 */
using Entitas;

[Game]
public class DataIdComponent :IComponent
{
    public string value;
}

/*
 * String text for canvas elements such as the floating message.
 */
using Entitas;

[Game]
public class TextComponent :IComponent
{
    public string value;
}

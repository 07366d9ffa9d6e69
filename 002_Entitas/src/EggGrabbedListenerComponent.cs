/*
 * Holds the object that is told when a grabbed egg is detected.
 */
using Entitas;

[Game]
public class EggGrabbedListenerComponent :IComponent
{
    public IEggGrabbedListener value;
}

/*
 * Holds an object implementing the gem-grabbed listener interface.
 */
using Entitas;

[Game]
public class GemGrabbedListenerComponent :IComponent
{
    public IGemGrabbedListener value;
}

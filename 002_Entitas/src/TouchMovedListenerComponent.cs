/*
 * Holds the ITouchMovedListener that is called for moved touches.
 */
using Entitas;

[Input]
public class TouchMovedListenerComponent : IComponent
{
    public ITouchMovedListener value;
}

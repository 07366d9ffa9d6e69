/*
 * Holds the ITouchStationaryListener that is called for stationary touches.
 */
using Entitas;

[Input]
public class TouchStationaryListenerComponent : IComponent
{
    public ITouchStationaryListener value;
}

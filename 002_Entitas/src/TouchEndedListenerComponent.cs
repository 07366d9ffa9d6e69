/*
 * Holds the ITouchEndedListener that is called when a touch ends.
 */
using Entitas;

[Input]
public class TouchEndedListenerComponent : IComponent
{
    public ITouchEndedListener value;
}

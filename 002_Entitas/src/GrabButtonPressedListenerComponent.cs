/*
 * Holds the IGrabButtonPressed callback that is notified on grab button presses.
 */
using Entitas;

[Game]
public class GrabButtonPressedListenerComponent : IComponent
{
	public IGrabButtonPressed value;
}

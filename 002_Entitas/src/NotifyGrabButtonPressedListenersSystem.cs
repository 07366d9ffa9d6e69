/*
 * Relays grab button presses from the input context to every GrabButtonPressedListener in the game
 * context. Each listener is called once per batch, however many GrabButtonPressed entities were
 * added.
 */
using Entitas;
using System.Collections.Generic;

public class NotifyGrabButtonPressedListenersSystem : ReactiveSystem
{
	private Contexts _contexts;
	private Group _listeners;

	public NotifyGrabButtonPressedListenersSystem(Contexts contexts) : base(contexts.input)
	{
		_contexts = contexts;

		_listeners = _contexts.game.GetGroup(GameMatcher.GrabButtonPressedListener);
	}

	protected override Collector GetTrigger(Context context)
	{
		return context.CreateCollector(InputMatcher.GrabButtonPressed, GroupEvent.Added);
	}

	protected override bool Filter(Entity entity)
	{
		return true;
	}

	protected override void Execute(List<Entity> entities)
	{
		foreach (Entity entity in _listeners.GetEntities())
		{
			entity.grabButtonPressedListener.value.GrabButtonPressed();
		}
	}
}

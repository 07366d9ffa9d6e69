using System.Collections.Generic;
using Entitas;
using Entitas.Unity.VisualDebugging;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The claw machine's ECS systems the rounds rest on, run on their own contexts.
public class EcsTests
{
	static Contexts NewContexts()
	{
		var contexts = new Contexts();
		contexts.SetAllContexts();
		contexts.AddEntityIndices();
		return contexts;
	}

	// DestroyEntitySystem removes what was flagged in the game and the pools contexts, but not what was unflagged again.
	[Fact]
	public void DestroyEntitySystem_RemovesFlaggedEntitiesFromGameAndPools()
	{
		Contexts contexts = NewContexts();
		var system = new DestroyEntitySystem(contexts);
		Entity item = contexts.game.CreateEntity().IsDestroy(true);
		Entity pooled = contexts.pools.CreateEntity().IsDestroy(true);
		Entity kept = contexts.game.CreateEntity().IsDestroy(true);
		kept.isDestroy = false;

		system.Execute();

		Assert.False(contexts.game.HasEntity(item));
		Assert.False(contexts.pools.HasEntity(pooled));
		Assert.True(contexts.game.HasEntity(kept));
	}

	// A context observer's scene object without an observer (as in the editor before Init) removes itself on its next
	// Update, without an exception.
	[Fact]
	public void ContextObserverBehaviour_WithoutObserver_RemovesItsObjectQuietly()
	{
		var log = new List<string>();
		Host.Logged += log.Add;
		try
		{
			var go = new GameObject("observer");
			go.AddComponent<ContextObserverBehaviour>();
			Host.RunFrames(2);

			Assert.True(go == null);
			Assert.DoesNotContain(log, line => line.StartsWith("[exception]"));
		}
		finally
		{
			Host.Logged -= log.Add;
			Host.Reset();
		}
	}

	// ClawMovementSystem: a held touch right of the lever moves the claw right (+1), left of it left (-1).
	[Theory]
	[InlineData(1000f, 1f)]
	[InlineData(100f, -1f)]
	public void ClawMovementSystem_TurnsAHeldTouchIntoTheClawsDirection(float touchX, float expected)
	{
		Contexts contexts = NewContexts();
		var system = new ClawMovementSystem(contexts);
		Entity player = contexts.game.CreateEntity().IsPlayer(true).IsMovingPhase(true).AddDirection(Vector3.zero);
		contexts.input.CreateEntity().AddViewportPosition(new Vector3(0.61f, 0.1f, 0f)).isStickUsed = true;

		contexts.input.CreateEntity().AddTouchStationary(new Vector2(touchX, 300f));
		system.Execute();

		Assert.Equal(expected, player.direction.value.x);
	}
}

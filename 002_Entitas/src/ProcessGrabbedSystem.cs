/*
 * Carries grabbed items with the claw. Every frame, each grabbed item's view is placed at the
 * player's GrabbingPosition. Group events switch the item's Rigidbody2D to kinematic with frozen
 * rotation on grab, and back to dynamic on release.
 */
using Entitas;

public class ProcessGrabbedSystem : IExecuteSystem
{
    private Contexts _contexts;
    private Group _grabbedGroup;

    public ProcessGrabbedSystem(Contexts contexts)
    {
        _contexts = contexts;

        _grabbedGroup = _contexts.game.GetGroup(
            Matcher.AllOf(
                GameMatcher.Grabbed,
                GameMatcher.RigidBody2D,
                GameMatcher.Item,
                GameMatcher.View
            )
        );

        _grabbedGroup.OnEntityAdded += OnGrab;
        _grabbedGroup.OnEntityRemoved += OnReleased;
    }

    public void Execute()
    {
        // Assumes that a player with a GrabbingPosition exists whenever any item is grabbed.
        Entity playerEntity = _contexts.game.playerEntity;

        foreach (Entity grabbedItem in _grabbedGroup.GetEntities())
        {
            grabbedItem.view.value.position = playerEntity.grabbingPosition.value.position;
        }
    }

    private void OnGrab(Group collection, Entity entity, int index, IComponent component)
    {
        entity.rigidBody2D.value.isKinematic = true;
        entity.rigidBody2D.value.freezeRotation = true;
    }

    private void OnReleased(Group collection, Entity entity, int index, IComponent component)
    {
        // When an item leaves the group because its View was removed, the physics reset is
        // skipped.
        if (!entity.hasView)
        {
            return;
        }

        entity.rigidBody2D.value.isKinematic = false;
        entity.rigidBody2D.value.freezeRotation = false;
    }
}

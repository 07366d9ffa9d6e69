/*
 * Turns clicks on this object into uses of a reward entity. Init runs when the ViewController
 * raises OnInit and creates an interactable game entity that carries the reward id and the view
 * controller's entity id as its parent.
 */
using Entitas;
using UnityEngine;

public class ChichenHatBehaviour : MonoBehaviour
{
    [SerializeField]
    private ViewController _viewController;
    private Entitas.Entity _entity;

    [SerializeField]
    private float _cooldown = 3.0f;

    private void OnEnable()
    {
        _viewController.OnInit += Init;
    }

    private void OnDisable()
    {
        _viewController.OnInit -= Init;

    }

    private void Init()
    {
        _entity = Contexts.sharedInstance.game.CreateEntity()
            .IsInteractable(true)
            .AddOnUseRewardId("REWARD_01")
            .AddParentEntityId(_viewController.gameObject.GetEntityLink().entity.entityId.value);
    }

    void OnMouseDown()
    {
        if (PopupManager.Instance != null && PopupManager.Instance.GetOpenPopupsAmount() > 0)
        {
            return;
        }

        // While the cooldown component is present, clicks do nothing, so the entity can be used
        // once per cooldown.
        if (!_entity.hasCooldown)
        {
            _entity.IsUse(true);
            _entity.ReplacePosition(transform.position);
            _entity.AddCooldown(_cooldown);
        }

    }
}

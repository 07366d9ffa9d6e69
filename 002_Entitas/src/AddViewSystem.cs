/*
 * Gives an entity its scene object when it gets a prefab name. The prefab is loaded from Resources
 * and copied while inactive, linked to the entity through its ViewController, stored as the
 * entity's View (the copy's Transform), and then woken by TriggerInit, so every BaseBehaviour on it
 * finds the link in Awake and runs Init. Canvas elements are placed under the given parent; when
 * parentAllViews is set (the claw shown on the world map) every view is.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AddViewSystem : ReactiveSystem
{
    private Context _context;
    private Transform _parent;
    private bool _parentAllViews;

    public AddViewSystem(Contexts contexts, Transform parent, bool parentAllViews) : base(contexts.game)
    {
        _context = contexts.game;
        _parent = parent;
        _parentAllViews = parentAllViews;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.PrefabName, GroupEvent.Added);
    }

    protected override bool Filter(Entity entity)
    {
        return entity.hasPrefabName && !entity.hasView;
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (Entity entity in entities)
        {
            GameObject prefab = Resources.Load<GameObject>(entity.prefabName.value);
            Transform parent = _parentAllViews || entity.isCanvasElement ? _parent : null;

            bool prefabActive = prefab.activeSelf;
            prefab.SetActive(false);
            GameObject view = Object.Instantiate(prefab, parent, false);
            prefab.SetActive(prefabActive);

            ViewController viewController = view.GetComponent<ViewController>();
            if (viewController == null)
            {
                viewController = view.AddComponent<ViewController>();
            }

            viewController.Link(entity, _context);
            entity.AddView(view.transform);
            if (entity.hasPosition)
            {
                view.transform.position = entity.position.value;
            }

            viewController.TriggerInit();
        }
    }
}

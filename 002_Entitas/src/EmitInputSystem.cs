/*
 * Turns the first Unity touch of each frame into short-lived input entities for the began,
 * stationary, moved and ended phases, which reactive systems consume. Cleanup destroys all of them
 * after the frame's systems have run, so each touch entity lasts one frame.
 */
using Entitas;
using UnityEngine;

public class EmitInputSystem : IExecuteSystem, ICleanupSystem
{
    private Context _context;

    private Group _touchBegan;
    private Group _touchEnded;
    private Group _touchMoved;
    private Group _touchStationary;

    private float minMagnitude = 10f;

    public EmitInputSystem(Contexts contexts)
    {
        _context = contexts.input;

        _touchBegan = _context.GetGroup(InputMatcher.TouchBegan);
        _touchEnded = _context.GetGroup(InputMatcher.TouchEnded);
        _touchMoved = _context.GetGroup(InputMatcher.TouchMoved);
        _touchStationary = _context.GetGroup(InputMatcher.TouchStationary);
    }

    public void Execute()
    {
        int touchCount = Input.touchCount;

        if (touchCount <= 0)
        {
            return;
        }

        // The loop bound is 1, so only touch index 0 is read even when several fingers are down.
        for (int i = 0; i < 1; i++)
        {
            Touch touch = Input.GetTouch(i);

            if (touch.phase == TouchPhase.Began)
            {
                _context.CreateEntity().AddTouchBegan(touch.position);
            }

            // A touch that moves less than minMagnitude (10 pixels) this frame counts as
            // stationary whatever its phase. A Moved touch with a 6-pixel delta therefore emits
            // TouchStationary, and Began or Ended touches can emit it as well.
            if (touch.phase == TouchPhase.Stationary || touch.deltaPosition.magnitude < minMagnitude)
            {
                _context.CreateEntity().AddTouchStationary(touch.position);
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                _context.CreateEntity().AddTouchMoved(touch.position);
            }

            if (touch.phase == TouchPhase.Ended)
            {
                _context.CreateEntity().AddTouchEnded(touch.position);
            }
        }
    }

    public void Cleanup()
    {
        foreach (Entity entity in _touchBegan.GetEntities())
        {
            _context.DestroyEntity(entity);
        }

        foreach (Entity entity in _touchEnded.GetEntities())
        {
            _context.DestroyEntity(entity);
        }

        foreach (Entity entity in _touchMoved.GetEntities())
        {
            _context.DestroyEntity(entity);
        }

        foreach (Entity entity in _touchStationary.GetEntities())
        {
            _context.DestroyEntity(entity);
        }
    }
}

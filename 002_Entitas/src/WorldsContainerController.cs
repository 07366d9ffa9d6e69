/*
 * Builds one island object per machine once initialization reports ready. Indices stay aligned
 * with the machine list because a null slot is kept for each time-limited machine that cannot be
 * displayed. SelectIslandWithoutAnimation snaps to an island, stands it upright and rotates every
 * other island ±90° to its side. It also rebuilds the index-to-WorldDisplayController map that
 * PlayUnlockAnimation reads, so it has to run before any unlock. SelectIsland animates between
 * islands, skipping null slots, and plays a wobble when no island lies that way. Swipes are
 * forwarded to the world-select controller as left/right button presses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class WorldsContainerController : MonoBehaviour
{
    [SerializeField] private WorldSelectMachineController worldSelectMachineController;
    [SerializeField] private SwipeDetectorController swipeDetectorController;

    /// <summary>
    /// Set only after Start has filled machineIslandsObjects; IsReady exposes it so callers don't
    /// index an empty list.
    /// </summary>
    bool ready = false;

    /// <summary>
    /// True from the start of a SelectIsland transition until the incoming island's rotation
    /// completes; cleared early on paths where no transition happens.
    /// </summary>
    [HideInInspector]
    public bool isAnimating;

    private int selectedIndex = 0;
    /// <summary>
    /// Indexed like MachineManager's machine list, with null for machines that are not displayable;
    /// Start appends after any inspector-assigned entries.
    /// </summary>
    [SerializeField] private List<GameObject> machineIslandsObjects = new List<GameObject>();
    /// <summary>
    /// Index to display controller, with null for empty slots; rebuilt only by
    /// SelectIslandWithoutAnimation.
    /// </summary>
    private Dictionary<int, WorldDisplayController> worldDisplayControllers = new Dictionary<int, WorldDisplayController>();
    [SerializeField] private Ease animationEase = Ease.InCubic;
    [SerializeField] private float animationDuration = .29f;

    /// <summary>
    /// Polls once per frame until InitializationManager is ready, because the machine list and
    /// displayability checks depend on it.
    /// </summary>
    private IEnumerator Start()
    {
        while (!InitializationManager.Instance.IsReady())
            yield return null;

        swipeDetectorController.OnSwipeEvent += SwipeDetectorController_OnSwipeEvent;

        foreach (var machine in MachineManager.Instance.GetAllMachines())
        {
            if (!MachineManager.Instance.IsTimeLimitedMachineDisplayable(machine.id))
            {
                // Placeholder so the list position keeps matching the machine's position.
                machineIslandsObjects.Add(null);
                continue;
            }

            var machinePrefab = AssetHelper.InstantiateAsset(machine.WorldContainerPrefab, this.gameObject.transform);
            machineIslandsObjects.Add(machinePrefab);
        }

        ready = true;
    }

    private void OnDisable()
    {
        swipeDetectorController.OnSwipeEvent -= SwipeDetectorController_OnSwipeEvent;
    }

    /// <summary>
    /// A right swipe maps to the left button and a left swipe to the right button; any other
    /// direction is ignored.
    /// </summary>
    private void SwipeDetectorController_OnSwipeEvent(SwipeDetectorController.Direction direction)
    {
        if (direction == SwipeDetectorController.Direction.RIGHT)
            worldSelectMachineController.OnLeftButtonPressed();
        else if (direction == SwipeDetectorController.Direction.LEFT)
            worldSelectMachineController.OnRightButtonPressed();
    }

    public bool IsReady()
    {
        return ready;
    }

    /// <summary>
    /// Requires machineIslandsObjects[index] to be non-null, because it is activated without a
    /// check.
    /// </summary>
    public void SelectIslandWithoutAnimation(int index)
    {
        var machineIslandGameObject = machineIslandsObjects[index];

        machineIslandGameObject.SetActive(true);
        machineIslandGameObject.transform.localRotation = Quaternion.identity;

        selectedIndex = index;

        // Cleared first because Add throws on an existing key, and every index is added exactly
        // once below.
        worldDisplayControllers.Clear();
        var worldDisplayController = machineIslandGameObject.GetComponent<WorldDisplayController>();
        worldDisplayControllers.Add(index, worldDisplayController);

        // left
        if (index - 1 >= 0)
        {
            // Islands to the left are parked at +90°, faded out instantly and given their
            // locked/unlocked look from IsMachineDisplayable.
            for (int i = index - 1; i >= 0; i--)
            {
                var otherMachineIslandGameObject = machineIslandsObjects[i];


                if (otherMachineIslandGameObject == null)
                {
                    worldDisplayControllers.Add(i, null);
                    continue;
                }

                if (otherMachineIslandGameObject != null) otherMachineIslandGameObject.transform.localEulerAngles = new Vector3(0, 0, 90);

                var otherWorldDisplayController = otherMachineIslandGameObject.GetComponent<WorldDisplayController>();
                worldDisplayControllers.Add(i, otherWorldDisplayController);

                var fadeCanvasGroupBehaviour = otherMachineIslandGameObject.GetComponent<FadeCanvasGroupBehaviour>();
                if (fadeCanvasGroupBehaviour != null)
                    fadeCanvasGroupBehaviour.DoFadeOut(0);

                if (otherWorldDisplayController != null)
                    otherWorldDisplayController.DisplayWorld(MachineManager.Instance.IsMachineDisplayable(i));
            }
        }

        // right
        if (index + 1 < machineIslandsObjects.Count)
        {
            // Same as the left side, but parked at -90°.
            for (int i = index + 1; i < machineIslandsObjects.Count; i++)
            {
                var otherMachineIslandGameObject = machineIslandsObjects[i];

                if (otherMachineIslandGameObject == null)
                {
                    worldDisplayControllers.Add(i, null);
                    continue;
                }

                if (otherMachineIslandGameObject != null) otherMachineIslandGameObject.transform.localEulerAngles = new Vector3(0, 0, -90);

                var otherWorldDisplayController = otherMachineIslandGameObject.GetComponent<WorldDisplayController>();
                worldDisplayControllers.Add(i, otherWorldDisplayController);

                var fadeCanvasGroupBehaviour = otherMachineIslandGameObject.GetComponent<FadeCanvasGroupBehaviour>();
                if (fadeCanvasGroupBehaviour != null)
                    fadeCanvasGroupBehaviour.DoFadeOut(0);

                if (otherWorldDisplayController != null)
                    otherWorldDisplayController.DisplayWorld(MachineManager.Instance.IsMachineDisplayable(i));
            }
        }

        if (worldDisplayController != null)
            worldDisplayController.DisplayWorld(MachineManager.Instance.IsMachineDisplayable(index));
    }

    /// <summary>
    /// Returns the index actually ended on. Out-of-range requests wobble and return the clamped
    /// bound without changing selectedIndex. Null targets are skipped: RIGHT scans toward lower
    /// indices, any other direction toward higher ones. Example: with [A, null, B] and selected 2,
    /// a RIGHT request for 1 walks to 0 and animates B out and A in. With selected 0, a LEFT
    /// request for 1 walks to 2.
    /// </summary>
    public int SelectIsland(int index, IslandMovementDirection directionForGoingOut)
    {
        // Requesting the current island does nothing and starts no animation.
        if (selectedIndex == index)
            return index;

        if (index < 0)
        {
            DoNoMoreIslandsAnimation(IslandMovementDirection.LEFT);
            return 0;
        }

        if (index >= machineIslandsObjects.Count)
        {
            DoNoMoreIslandsAnimation(IslandMovementDirection.RIGHT);
            return machineIslandsObjects.Count - 1;
        }

        isAnimating = true;

        var machineIslandGameObject = machineIslandsObjects[selectedIndex];
        var previousFadeBehaviour = machineIslandGameObject.GetComponent<FadeCanvasGroupBehaviour>();

        if (machineIslandsObjects[index] == null)
        {
            if (directionForGoingOut == IslandMovementDirection.RIGHT)
            {
                while (index >= 0 && machineIslandsObjects[index] == null)
                    index--;
                if (index < 0)
                {
                    isAnimating = false;
                    DoNoMoreIslandsAnimation(IslandMovementDirection.LEFT);
                    return selectedIndex;
                }
            }
            else
            {
                while (index < machineIslandsObjects.Count && machineIslandsObjects[index] == null)
                    index++;
                // Ran past the end, so it falls back to the last non-null island; if that is the
                // current one, it wobbles instead of animating.
                if (index >= machineIslandsObjects.Count)
                {
                    index = machineIslandsObjects.Count - 1;
                    while (machineIslandsObjects[index] == null)
                    {
                        index--;
                    }
                }

                if (index == selectedIndex)
                {
                    isAnimating = false;
                    DoNoMoreIslandsAnimation(IslandMovementDirection.RIGHT);
                    return index;
                }
            }
        }

        var otherMachineIslandGameObject = machineIslandsObjects[index];
        var nextFadeBehaviour = otherMachineIslandGameObject.GetComponent<FadeCanvasGroupBehaviour>();

        // Each fade takes half the rotation time, for example 0.145s with the default 0.29s.
        if (previousFadeBehaviour != null)
            previousFadeBehaviour.DoFadeOut(animationDuration * .5f);
        if (nextFadeBehaviour != null)
            nextFadeBehaviour.DoFadeIn(animationDuration * .5f);

        // The enum's integer value is used directly as the outgoing island's final z angle in
        // degrees.
        var finalRotationPrevious = (int)directionForGoingOut;
        machineIslandGameObject.transform
            .DOLocalRotate(new Vector3(0, 0, finalRotationPrevious), animationDuration)
            .SetEase(animationEase);

        otherMachineIslandGameObject.transform
            .DOLocalRotate(Vector3.zero, animationDuration)
            .SetEase(animationEase)
            .OnComplete(() =>
            {
                isAnimating = false;
            });

        // Updated immediately, before the tweens finish; isAnimating is what tells callers the
        // move is still running.
        selectedIndex = index;

        return selectedIndex;
    }

    /// <summary>
    /// An index at or beyond the map size returns without invoking the callback. A null slot
    /// invokes the callback at once, so callers still continue.
    /// </summary>
    public void PlayUnlockAnimation(int index, System.Action onFinishAnimations)
    {
        if (index >= worldDisplayControllers.Count)
            return;

        var worldDisplayController = worldDisplayControllers[index];

        if (worldDisplayController != null)
            worldDisplayController.UnlockWorldWithFanfare(onFinishAnimations);
        else if (onFinishAnimations != null)
            onFinishAnimations();
    }

    /// <summary>
    /// Three rotations of animationDuration/3.5 each, about 0.083s at the default. The island tilts
    /// 9° toward the direction, then 9° the other way, then back to 0; RIGHT tilts +9° first and
    /// any other direction -9°.
    /// </summary>
    private void DoNoMoreIslandsAnimation(IslandMovementDirection direction)
    {
        float directionX = (direction == IslandMovementDirection.RIGHT) ? 1f : -1f;

        var machineIslandGameObject = machineIslandsObjects[selectedIndex];
        var wobbleAngle = 9;

        Sequence sequence = DOTween.Sequence();
        sequence.SetLoops(1);


        // ---- TRY TO GO THAT WAY

        var tweenerRotate1 = machineIslandGameObject.transform
            .DOLocalRotate(new Vector3(0, 0, wobbleAngle * directionX), animationDuration / 3.5f)
            .SetEase(Ease.InOutBounce);

        sequence.Append(tweenerRotate1);


        // ---- ANOTHER WAY
        var tweenerRotate2 = machineIslandGameObject.transform
            .DOLocalRotate(new Vector3(0, 0, wobbleAngle * -directionX), animationDuration / 3.5f)
            .SetEase(Ease.InOutBounce);
        sequence.Append(tweenerRotate2);


        // ---- BACK TO NORMAL
        var tweenerRotate3 = machineIslandGameObject.transform
            .DOLocalRotate(new Vector3(0, 0, 0), animationDuration / 3.5f)
            .SetEase(Ease.InOutBounce);

        sequence.Append(tweenerRotate3);

        sequence.Play();
    }
}

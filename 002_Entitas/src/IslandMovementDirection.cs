/*
 * The side an island leaves to; its value is the island's final Z rotation there (WorldsContainerController
 * rotates it by (int)direction, and parks the islands left of the selected one at 90 and right of it at -90).
 */
public enum IslandMovementDirection
{
    LEFT = 90,
    RIGHT = -90
}

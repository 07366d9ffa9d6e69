public enum IslandMovementDirection
{
    LEFT,
    RIGHT
}

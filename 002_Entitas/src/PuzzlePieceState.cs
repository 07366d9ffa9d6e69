/// <summary>
/// Three piece states; NONE is zero and so the default value.
/// </summary>
public enum PuzzlePieceState
{
    NONE,
    READY_TO_DISCOVER,
    DISCOVERED
}

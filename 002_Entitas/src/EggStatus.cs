/*
 * NOT_OPENING comes first: a new EggInstance starts in it, so StartOpening can begin the hatch.
 */
public enum EggStatus
{
    NOT_OPENING,
    OPENING,
    READY_TO_OPEN
}

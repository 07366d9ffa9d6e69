/*
 * The player's hatching slots; MAX is their number (PlayerData.elementsInSlot holds one entry per
 * slot).
 */
public enum SlotIndex
{
    FIRST = 0,
    SECOND = 1,
    THIRD = 2,
    MAX = 3
}

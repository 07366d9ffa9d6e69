/// <summary>
/// Three locations with default values: COLLECTION 0, MINIGAME 1, UI 2.
/// </summary>
public enum ItemAssetLocation
{
    COLLECTION,
    MINIGAME,
    UI
}

/*
 * Gives the twelve Input-context components fixed indices 0 to 11, with componentNames and
 * componentTypes listing them in the same order, so position n describes the constant whose value
 * is n. Contexts.CreateInputContext passes TotalComponents and both arrays to build the Input
 * context. ViewportPosition has index 2 here as in GameComponentIds, but each context keeps its
 * own numbering.
 */
using Entitas;

public static class InputComponentIds {
    public const int Collision = 0;
    public const int DAOReady = 1;
    public const int ViewportPosition = 2;
    public const int GrabButtonPressed = 3;
    public const int StickUsed = 4;
    public const int TouchBegan = 5;
    public const int TouchEnded = 6;
    public const int TouchEndedListener = 7;
    public const int TouchMoved = 8;
    public const int TouchMovedListener = 9;
    public const int TouchStationary = 10;
    public const int TouchStationaryListener = 11;

    /// <summary>
    /// Must equal the highest index plus one (11 + 1 = 12) and the length of both arrays.
    /// </summary>
    public const int TotalComponents = 12;

    public static readonly string[] componentNames = {
        "Collision",
        "DAOReady",
        "ViewportPosition",
        "GrabButtonPressed",
        "StickUsed",
        "TouchBegan",
        "TouchEnded",
        "TouchEndedListener",
        "TouchMoved",
        "TouchMovedListener",
        "TouchStationary",
        "TouchStationaryListener"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(CollisionComponent),
        typeof(DAOReadyComponent),
        typeof(ViewportPositionComponent),
        typeof(GrabButtonPressedComponent),
        typeof(StickUsedComponent),
        typeof(TouchBeganComponent),
        typeof(TouchEndedComponent),
        typeof(TouchEndedListenerComponent),
        typeof(TouchMovedComponent),
        typeof(TouchMovedListenerComponent),
        typeof(TouchStationaryComponent),
        typeof(TouchStationaryListenerComponent)
    };
}

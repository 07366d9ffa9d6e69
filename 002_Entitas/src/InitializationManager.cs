/*
 * InitializationManager is the name the game's scripts wait on; the class that runs start-up is
 * Bow3InitializationManager, so both names are one manager with one ready flag.
 */
global using InitializationManager = Jalvinix.Scripts.Managers.Bow3InitializationManager;

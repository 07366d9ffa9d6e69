/*
 * The player's tutorialStep values (PlayerData.tutorialStep, moved on by AdvanceTutorialStep).
 * The scripts compare the step with these values; TutorialStepEnum names some of the same
 * values: OpenFirstEgg 2, CatchFirstEgg 3, OpenSecondEgg 6 and CollectEggs 7, which is FINISH
 * (eggs are collected the normal way only once the tutorial is over).
 */
public enum GameTutorial
{
    MOVE_STICK = 0,             // StickBehaviour: the first move of the stick
    PRESS_GRAB = 1,             // GrabButtonBehaviour: the first grab
    OPEN_FIRST_EGG = 2,         // the first egg hatches and is opened; closing its popup spawns
                                // EGG_TUTORIAL_2 and moves on through CATCH_SECOND_EGG at once
    CATCH_SECOND_EGG = 3,
    PRESS_GRAB_SECOND_EGG = 4,  // GrabButtonBehaviour: the second grab
    SPEED_UP_SECOND_EGG = 5,    // PopupSpeedUpEggHatchingController: speed up with coins
    OPEN_SECOND_EGG = 6,        // opening the second egg finishes the tutorial
    FINISH = 7
}

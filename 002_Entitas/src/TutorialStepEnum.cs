/*
 * Steps of PlayerData.tutorialStep, as the raw numbers in the code walk them:
 * 0 move the stick (StickBehaviour 0->1), 1 press grab (GrabButtonBehaviour 1->2),
 * 2 the first egg waits and opens (OpenFirstEgg: closing its toy popup spawns EGG_TUTORIAL_2, 2->3,
 * and CatchFirstEgg then moves 3->4 in the same close), 4 press grab for the second egg
 * (GrabButtonBehaviour 4->5), 5 speed up the second egg (PopupSpeedUpEggHatching 5->6),
 * 6 the second egg opens (OpenSecondEgg: 6->7, then TutorialDone stores GameTutorial.FINISH).
 * CollectEggs is the step after the tutorial, when eggs give their real content: it equals
 * GameTutorial.FINISH (7), the value PlayerManager stores once the tutorial is done.
 */
public enum TutorialStepEnum
{
    OpenFirstEgg = 2,
    CatchFirstEgg = 3,
    OpenSecondEgg = 6,
    CollectEggs = (int)GameTutorial.FINISH
}

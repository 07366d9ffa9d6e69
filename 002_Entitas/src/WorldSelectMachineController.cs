/*
 * Drives the world selection screen: once initialization and the island container are ready, it
 * selects the last displayed world. Left and right presses then step through the machine list, and
 * each selection refreshes the name sign, progress bars, buttons, countdown and background. Every
 * selection goes through SelectMachine, which records the id and index that all the button
 * handlers share, and stores the world as the one to display next time. Input is gated by
 * buttonsLocked while starting, switching, unlocking or leaving. Entering a world either plays the
 * Clawbert animation or goes straight to MainScene, and unlocking plays an animation before
 * granting the unlock reward.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using System;
using TMPro;
using System.Linq;

public class WorldSelectMachineController : MonoBehaviour {

    [SerializeField]
    private Text machineNameText;

    [SerializeField]
    private GameObject paperCanvas;

    [SerializeField]
    private GameObject goButton, saleButton, unlockButton, lockedGoButton, worldCompletedContainer;

    [Header( "Toys collected" )]
    [SerializeField]
    private GameObject toysCollectedGO;
    [SerializeField]
    private Image toysCollectedFillImage;
    [SerializeField]
    private TextMeshProUGUI toysCollectedAmountText;
    [SerializeField]
    private Button collectionButton;
    [Header( "Puzzles collected" )]
    [SerializeField]
    private GameObject puzzlesCollectedGO;
    [SerializeField]
    private Image puzzlesCollectedFillImage;
    [SerializeField]
    private TextMeshProUGUI puzzlesCollectedAmountText;
    [SerializeField]
    private GameObject puzzlesCollectedDisabledGO;
    [SerializeField]
    private Button puzzlesButton;

    [Header( "Toys required" )]
    [SerializeField]
    private GameObject toysRequiredGO;
    [SerializeField]
    private Text cantBuyWithToys;
    [SerializeField]
    private Slider toysRequiredSlider;
    [SerializeField]
    private Text toysRequiredAmountText;

    [Header( "Unlock machine stuff")]
    [SerializeField]
    private GameObject MachineCanBeUnlocked;
    [SerializeField]
    private GameObject MachineCanNotBeUnlocked;

    [Header( "Other controllers" )]
    [SerializeField]
    private WorldsContainerController worldsContainerController;
    [SerializeField]
    private WorldBackgroundsController worldBackgroundsController;
    [SerializeField]
    private WorldClawbertController worldClawbertController;
    [SerializeField]
    private PopupCollectionContentController collectionContentController;
    [SerializeField]
    private PopupGetHatController popupGetHatController;

    [SerializeField]
    private DotPagesController dotPagesController;

    [Header( "Time limited worlds stuff" )]
    [SerializeField]
    private GameObject timeLimitedWorldContainer;
    [SerializeField]
    private GameObject timeEndedContainer;
    [SerializeField]
    private TextMeshPro timeLimitedWorldContainerTitle;
    [SerializeField]
    private Text timeLimitedWorldContainerTitleText;
    [SerializeField]
    private TimerBehaviour timeLimitedWorldTimer;

    /// <summary>
    /// -1 means nothing has been selected yet; SelectMachine reads it to snap the island into place
    /// without animation on the very first selection.
    /// </summary>
    private int currentSelectedMachineIndex = -1;
    private string currentSelectedMachineId;
    /// <summary>
    /// Starts true so input is ignored until Start finishes its first selection; LockButtons keeps
    /// it in step with the collection and puzzle buttons' interactability.
    /// </summary>
    private bool buttonsLocked = true;

    private List<string> clawbertSounds = new List<string>
    {"Wooh_01",
     "Wooh_02",
     "Wooh_03",
     "Wooh_04" };

    private System.Random rnd = new System.Random();

    private PopupWorldLockedController _popupWorldLockedController;

    /// <summary>
    /// Looked up from PopupManager on first use and cached, so later calls reuse the same
    /// controller.
    /// </summary>
    private PopupWorldLockedController popupWorldLockedController {
        get {
            if ( _popupWorldLockedController == null ) {
                _popupWorldLockedController = Singleton<PopupManager>.Instance.GetPopup( "PopupWorldLocked" ).GetComponent<PopupWorldLockedController>();
            }
            return _popupWorldLockedController;
        }
    }

    /// <summary>
    /// Runs as a coroutine, checking once per frame until both InitializationManager and
    /// worldsContainerController report ready, because selecting a world needs the machine list and
    /// the islands.
    /// </summary>
    private IEnumerator Start() {

        LockButtons( true );

        while ( !Singleton<InitializationManager>.Instance.IsReady() ) {
            yield return null;
        }

        while ( !worldsContainerController.IsReady() ) {
            yield return null;
        }

        string machineId = Singleton<PlayerManager>.Instance.GetCurrentMachineToDisplay();

        if ( dotPagesController != null ) {
            dotPagesController.Init( Singleton<MachineManager>.Instance.GetAllMachines( false ), Singleton<MachineManager>.Instance.GetMachineListIndex( machineId, false ) );
        }

        SelectMachine( machineId );

        LockButtons( false );

        // Hides Clawbert whenever any popup opens and shows him again only when a popup closes and
        // no other popup is still open.
        PopupBaseController.OnPopupToggling += delegate ( bool isPopupShowing, GameObject gameObjectName ) {
             if ( !isPopupShowing ) {
                if ( Singleton<PopupManager>.Instance.GetOpenPopupsAmount() == 0 ) {
                    ShowClawbert( true );
                }
            } else {
                ShowClawbert( false );
            }
        };

        Machine m = Machine.GetMachineById( machineId );
        // Music plays at full volume for displayable worlds and at 0.05 for the rest; the same
        // rule is repeated after each left or right step.
        Singleton<AudioManager>.Instance.PlayMusic( m.backgroundMusic, Singleton<MachineManager>.Instance.IsMachineDisplayable(m.id) ? 1.0f : 0.05f);
    }

    private void UpdatePageDotSelection( int newIndex ) {
        if ( dotPagesController != null ) {
            dotPagesController.SelectDot( newIndex );
        }
    }

    /// <summary>
    /// Time of the last left press; OnRightButtonPressed ignores presses that come within 0.3 s of
    /// it.
    /// </summary>
    private float leftPress = 0;
    public void OnLeftButtonPressed() {
        // A left press is ignored if a right press came less than 0.3 s ago: a right press at 10.0
        // s blocks left presses until 10.3 s.
        if ( buttonsLocked || rightPress + 0.3f > Time.time ) {
            return;
        }
        leftPress = Time.time;
        LockButtons( true );

        List<Machine> machines = Singleton<MachineManager>.Instance.GetAllMachines( false );
        // SelectIsland receives the decremented index and returns the index it actually selected,
        // and that returned value picks the machine.
        currentSelectedMachineIndex = worldsContainerController.SelectIsland( --currentSelectedMachineIndex, IslandMovementDirection.RIGHT );

        var m = machines[ currentSelectedMachineIndex ];
        SelectMachine( m.id );

        if ( currentSelectedMachineIndex < 0 ) {
            currentSelectedMachineIndex = 0;
            LockButtons( false );
            return;
        }

        UpdatePageDotSelection( currentSelectedMachineIndex );
        Singleton<AudioManager>.Instance.PlayMusic( m.backgroundMusic, Singleton<MachineManager>.Instance.IsMachineDisplayable(m.id) ? 1.0f : 0.05f);
        LockButtons( false );
    }

    /// <summary>
    /// Time of the last right press, checked by OnLeftButtonPressed in the same 0.3 s way.
    /// </summary>
    private float rightPress = 0;
    public void OnRightButtonPressed() {
        if ( buttonsLocked || leftPress + 0.3f > Time.time ) {
            return;
        }
        rightPress = Time.time;
        LockButtons( true );

        List<Machine> machines = Singleton<MachineManager>.Instance.GetAllMachines( false );
        int oldIndex = currentSelectedMachineIndex;
        currentSelectedMachineIndex = worldsContainerController.SelectIsland( ++currentSelectedMachineIndex, IslandMovementDirection.LEFT );

        var m = machines[ currentSelectedMachineIndex ];
        SelectMachine( m.id );

        // When SelectIsland keeps the old index, the page dots and music are left as they were and
        // only the lock is released.
        if ( currentSelectedMachineIndex >= machines.Count || oldIndex == currentSelectedMachineIndex) {
            LockButtons( false );
            return;
        }

        UpdatePageDotSelection( currentSelectedMachineIndex );
        Singleton<AudioManager>.Instance.PlayMusic( m.backgroundMusic, Singleton<MachineManager>.Instance.IsMachineDisplayable(m.id) ? 1.0f : 0.05f);
        LockButtons( false );
    }

    float lastSelectedWorldTime;
    public void GoToSelectedWorld() {

        if ( buttonsLocked ) {
            return;
        }

        lastSelectedWorldTime = Time.time;

        // A world that is not playable opens the locked popup instead of leaving, and input stays
        // unlocked.
        if ( !Singleton<MachineManager>.Instance.IsMachinePlayable( currentSelectedMachineId ) ) {
            popupWorldLockedController.Init( currentSelectedMachineId );
            LockButtons( false );
            return;
        }

        LockButtons( true );

        Resources.UnloadUnusedAssets();

        // System.Random.Next excludes its upper bound, so each of the four sounds is picked with
        // equal chance.
        Singleton<AudioManager>.Instance.PlaySfx( clawbertSounds[ rnd.Next( 0, clawbertSounds.Count ) ], 1.0f, false );

        // With a Clawbert controller, its animation runs first and the transition comes through
        // the callback registered in SelectMachine; without one, the transition starts
        // immediately.
        if ( worldClawbertController != null ) {
            worldClawbertController.GoToMachine();
        } else {
            _GoToSelectedWorld();
        }
    }

    private void _GoToSelectedWorld() {
        // Checked again because this can run later as the Clawbert callback, not only straight
        // from GoToSelectedWorld.
        if ( !Singleton<MachineManager>.Instance.IsMachinePlayable( currentSelectedMachineId ) ) {
            popupWorldLockedController.Init( currentSelectedMachineId );
            LockButtons( false );
            return;
        }

        // The current machine is set before the MainScene transition begins.
        Singleton<PlayerManager>.Instance.SetCurrentMachine( currentSelectedMachineId );
        Singleton<TransitionSceneManager>.Instance.DoTransitionToScene( "MainScene" );
    }

    /// <summary>
    /// Only the collection and puzzle buttons are disabled here; every other button handler relies
    /// on the buttonsLocked flag alone.
    /// </summary>
    private void LockButtons( bool doLock ) {
        buttonsLocked = doLock;
        collectionButton.interactable = !doLock;
        puzzlesButton.interactable = !doLock;
    }

    private void SelectMachine( string selectedMachineId, bool forceSelect = false ) {
        // Selecting the same id again is ignored unless forceSelect is set, which
        // OnUnlockButtonPressed uses to redraw the world after redeeming it.
        if ( selectedMachineId == currentSelectedMachineId && !forceSelect ) {
            return;
        }

        bool isjustStarting = currentSelectedMachineIndex == -1;

        currentSelectedMachineId = selectedMachineId;
        // The index is recomputed from the id, so it matches the machine list whatever index the
        // caller held.
        currentSelectedMachineIndex = Singleton<MachineManager>.Instance.GetMachineListIndex( currentSelectedMachineId, false );

        if ( isjustStarting ) {
            worldsContainerController.SelectIslandWithoutAnimation(currentSelectedMachineIndex);
        }

        ChangeMachineNameInPaper( selectedMachineId );

        // Storing the displayed world makes the next visit to this screen open on it, since Start
        // reads it back.
        Singleton<PlayerManager>.Instance.SetCurrentMachineToDisplay( selectedMachineId );

        worldCompletedContainer.SetActive( Singleton<MachineManager>.Instance.IsMachineCollectionCompleted( selectedMachineId, false ) );

        // Order matters: SetMachineToyProgress runs after CheckMachineButtonStates and may change
        // goButton and lockedGoButton, so its choices win.
        CheckMachineButtonStates( selectedMachineId );
        SetMachineToyProgress( selectedMachineId );
        SetupTimeLimitedWorld( selectedMachineId );

        worldBackgroundsController.SelectMachineBackground( selectedMachineId );
        collectionContentController.Init( selectedMachineId );

        if ( worldClawbertController != null ) {
            // Registers _GoToSelectedWorld with the Clawbert controller; GoToSelectedWorld runs
            // this same step directly when no such controller is assigned.
            worldClawbertController.Init( _GoToSelectedWorld );
        }
    }

    /// <summary>
    /// For time-limited worlds: active and redeemed shows go, active and unredeemed shows unlock,
    /// and inactive shows only locked-go. Other worlds never show locked-go here, and the DM lock
    /// chooses between MachineCanBeUnlocked and MachineCanNotBeUnlocked.
    /// </summary>
    private void CheckMachineButtonStates( string selectedMachineId ) {

        bool isByDM = Singleton<MachineManager>.Instance.IsMachineLockedByDM( selectedMachineId );
        bool isNotRedeemed = Singleton<MachineManager>.Instance.IsMachinePlayableButPrizeNotRedeemed( selectedMachineId );

        if ( Singleton<MachineManager>.Instance.IsMachineTimeLimited( selectedMachineId ) ) {

            bool isActive = Singleton<MachineManager>.Instance.IsMachineActive( selectedMachineId );

            goButton.SetActive( !isNotRedeemed && isActive );
            unlockButton.SetActive( isNotRedeemed && isActive );
            lockedGoButton.SetActive( !isActive );

            MachineCanBeUnlocked.SetActive( true );
            MachineCanNotBeUnlocked.SetActive( false );
        } else {

            goButton.SetActive( !isNotRedeemed );
            unlockButton.SetActive( isNotRedeemed );
            lockedGoButton.SetActive( false );

            MachineCanBeUnlocked.SetActive( !isByDM );
            MachineCanNotBeUnlocked.SetActive( isByDM );
        }
    }

    /// <summary>
    /// Shows the countdown panel, the time-ended panel, or neither for worlds that are not
    /// time-limited.
    /// </summary>
    private void SetupTimeLimitedWorld( string machineId ) {

        if ( Singleton<MachineManager>.Instance.IsMachineTimeLimited( machineId ) ) {

            if ( Singleton<MachineManager>.Instance.IsMachineTimeExpired( machineId ) ) {

                timeLimitedWorldContainer.SetActive( false );
                timeEndedContainer.SetActive( true );
                // Listeners are dropped so a countdown left running cannot refresh this world
                // again.
                timeLimitedWorldTimer.UnsubscribeAllTimerReachedZeroEvents();
            } else {

                timeEndedContainer.SetActive( false );
                timeLimitedWorldContainer.SetActive( true );

                DateTime contextDateTime = UnbiasedTime.Instance.Now();

                Machine selectedMachine = Singleton<MachineManager>.Instance.GetMachine( machineId );

                // Before the start time, the timer counts down to timeLimitedStartParsed under a
                // "starts in" title; afterwards it counts down to timeLimitedEndParsed under a
                // "time left" title.
                if ( !Singleton<MachineManager>.Instance.IsMachineTimeStarted( machineId ) ) {
                    if ( timeLimitedWorldContainerTitle != null ) {
                        timeLimitedWorldContainerTitle.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey( "world_select_time_limited_timer_starts_in" );
                    }
                    if ( timeLimitedWorldContainerTitleText != null ) {
                        timeLimitedWorldContainerTitleText.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey( "world_select_time_limited_timer_starts_in" );
                    }

                    contextDateTime = selectedMachine.timeLimitedStartParsed;
                } else {
                    if ( timeLimitedWorldContainerTitle != null ) {
                        timeLimitedWorldContainerTitle.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey( "world_select_time_limited_timer_time_left" );
                    }
                    if ( timeLimitedWorldContainerTitleText != null ) {
                        timeLimitedWorldContainerTitleText.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey( "world_select_time_limited_timer_time_left" );
                    }

                    contextDateTime = selectedMachine.timeLimitedEndParsed;
                }

                // Clearing old handlers first stops each reselection or zero-reached event from
                // stacking another handler.
                timeLimitedWorldTimer.UnsubscribeAllTimerReachedZeroEvents();
                timeLimitedWorldTimer.StartCountdown( contextDateTime, 1f, null );
                // When the countdown ends, the buttons and panel are recomputed for the same id.
                // This moves the world from "starts in" to "time left" and finally to the ended
                // panel, and each pass registers one fresh handler.
                timeLimitedWorldTimer.OnTimerReachedZero += delegate () {
                    CheckMachineButtonStates( machineId );
                    SetupTimeLimitedWorld( machineId );
                };
            }
        } else {
            timeLimitedWorldContainer.SetActive( false );
            timeEndedContainer.SetActive( false );
        }
    }

    /// <summary>
    /// Passing forced lets the unlock run even while buttons are locked.
    /// </summary>
    public void OnUnlockButtonPressed(bool forced = false) {
        if ( buttonsLocked && !forced) {
            return;
        }

        LockButtons( true );
        ShowClawbert( false );
        // Redeeming and the reward wait until the unlock animation finishes, and input stays
        // locked until then.
        worldsContainerController.PlayUnlockAnimation( currentSelectedMachineIndex, delegate () {

            Singleton<PlayerManager>.Instance.SetMachineUnlockedPrizeRedeemed( currentSelectedMachineId );
            Singleton<RewardManager>.Instance.RewardPlayer(Singleton<MachineManager>.Instance.GetMachine(currentSelectedMachineId).rewardIdOnUnlock);

            // The forced reselect redraws everything for the now-redeemed world, and the go and
            // unlock buttons are set directly after it.
            SelectMachine( currentSelectedMachineId, true );
            goButton.SetActive( true );
            unlockButton.SetActive( false );

            LockButtons( false );
        });
    }

    /// <summary>
    /// Squashes the name sign to zero height over 0.15 s and swaps the localized name key once it
    /// is flat, so the change is hidden. It then scales Y to previousYscale over another 0.15 s.
    /// </summary>
    private void ChangeMachineNameInPaper( string machineId ) {

        float previousYscale = 1.0f;

        Sequence s = DOTween.Sequence();
        s.SetLoops( 1 );
        s.Append( paperCanvas.transform.DOScaleY( 0.0f, 0.15f ).SetEase( Ease.InOutBounce ).OnComplete( delegate () {
            Machine m = Singleton<MachineManager>.Instance.GetMachine( machineId );
            machineNameText.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey( m.machineName );
        } ) ) ;
        s.Append( paperCanvas.transform.DOScaleY( previousYscale, 0.15f ).SetEase( Ease.InOutBounce ) );
        s.Play();
    }

    /// <summary>
    /// Playable worlds show owned/total toys and completed/total puzzles. Locked worlds compare the
    /// player's total collected toys against toysToUnlockAmount. It also hides the sale button.
    /// </summary>
    private void SetMachineToyProgress( string machineId ) {

        bool isPlayable = Singleton<MachineManager>.Instance.IsMachinePlayable( machineId );
        toysCollectedGO.SetActive( isPlayable );
        puzzlesCollectedGO.SetActive( isPlayable );
        toysRequiredGO.SetActive( !isPlayable );



        saleButton.SetActive(false);

        if ( !isPlayable ) {
            int index = Singleton<MachineManager>.Instance.GetAllMachines(false).IndexOf( Singleton<MachineManager>.Instance.GetMachine(machineId) );
            // A locked world whose previous world in the list is also locked shows locked-go. If
            // the previous world is playable, go, locked-go and the toys-required panel are all
            // hidden.
            if ( !Singleton<MachineManager>.Instance.IsMachinePlayable( Singleton<MachineManager>.Instance.GetAllMachines( false )[ index - 1 ].id ) ) {
                goButton.SetActive( false );
                lockedGoButton.SetActive( true );
            } else {
                lockedGoButton.SetActive( false );
                goButton.SetActive( false );
                toysRequiredGO.SetActive(false);
            }
            cantBuyWithToys.gameObject.SetActive( false );
        } else {
            toysRequiredGO.SetActive( false );
            cantBuyWithToys.gameObject.SetActive( false );
        }

        if ( isPlayable ) {
            int maxToys = Toy.GetAllToysThatAppearInMachine( machineId ).Count;
            int currentToys = Singleton<ToyManager>.Instance.GetOwnedToysThatAppearInTheMachine( machineId );
                toysCollectedAmountText.text = ( string.Format( "{0}/{1}", currentToys, maxToys ) );
            SetBarFilling( toysCollectedFillImage, (( float )currentToys) / (( float )maxToys) );

            int currentCompletedPuzzles = Singleton<PlayerManager>.Instance.GetCompletedPuzzlesAmount( machineId );
            int maxCompletedPuzzles = PuzzleConfig.GetPuzzlesPerMachineAmount( machineId );
            puzzlesCollectedAmountText.text = ( string.Format( "{0}/{1}", currentCompletedPuzzles, maxCompletedPuzzles ) );
            SetBarFilling( puzzlesCollectedFillImage, (( float )currentCompletedPuzzles) / (( float )maxCompletedPuzzles) );

            // A world with no puzzles shows the disabled placeholder instead of the puzzle bar.
            puzzlesCollectedDisabledGO.SetActive(maxCompletedPuzzles == 0);
            puzzlesCollectedGO.SetActive(maxCompletedPuzzles > 0);
        } else {
            Machine m = Singleton<MachineManager>.Instance.GetMachine( machineId );
            int maxToys = m.toysToUnlockAmount;
            int currentToys = Singleton<PlayerManager>.Instance.GetcollectedToys().Count;
            toysRequiredAmountText.text = ( string.Format( "{0}/{1}", currentToys, maxToys ) );
            // Example: 12 toys collected against 40 required fills the slider to 0.3.
            SetBarFilling( toysRequiredSlider, currentToys / ( float )maxToys );
            puzzlesCollectedDisabledGO.SetActive(false);
        }
    }

    /// <summary>
    /// Clamps to 0..1 and tweens over 0.35 s with an elastic ease, so a 45/30 ratio shows a full
    /// bar; a null slider is ignored.
    /// </summary>
    public void SetBarFilling( Slider slider, float fillingPercentage ) {
        if ( slider != null ) {
            slider.DOValue( Mathf.Clamp01( fillingPercentage ), .35f, false ).SetEase( Ease.OutElastic );
        }
    }

    /// <summary>
    /// Image version of the same rule, tweening fillAmount instead of a slider value.
    /// </summary>
    public void SetBarFilling( Image fillImage, float fillingPercentage ) {
        if ( fillImage != null ) {
            fillImage.DOFillAmount( Mathf.Clamp01( fillingPercentage ), .35f ).SetEase( Ease.OutElastic );
        }
    }

    public void ShowClawbert( bool show ) {
        // Ignored while Clawbert is animating, so popup events do not cut into his animation.
        if ( worldClawbertController != null && !worldClawbertController.isAnimating ) {
            worldClawbertController.ShowClawbert( show );
        }
    }

    public void OpenPuzzleGalleryPopup() {
        // Opens the gallery for the selected world with swipe detection turned on before it is
        // shown.
        var puzzlePopup = Singleton<PopupManager>.Instance.GetPopup( "PopupPuzzleGallery" ).GetComponent<PopupPuzzleGalleryController>();
        puzzlePopup.Init( currentSelectedMachineId, -1 );
        puzzlePopup.EnableSwipeDetection( true );
        puzzlePopup.ShowPopup();
    }

}

/*
 * Shows the current machine's puzzles as horizontal pages, with one prefab container and one page
 * button per puzzle, and slides a shared container with a DOTween anchor tween to change page.
 * Start waits for initialization and calls Init, which rebuilds everything only when the machine
 * id changes. ShowPopup refreshes the selected page and turns swipes on. Page buttons and swipes
 * both go through _ShowPagePuzzle, which marks the button, activates the target panel and starts a
 * coroutine that moves the container one frame later. _selectedPageNumber and _isChangingPage are
 * shared by every path, so only one page change runs at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jalvinix.Common;
using DG.Tweening;
using UnityEngine;

public class PopupPuzzleGalleryController : PopupBaseController
{
	[SerializeField] private RectTransform puzzlesContainer;
	[SerializeField] private Transform pagesContainer;
	[SerializeField] private SwipeDetectorController swipeDetector;
	
	[SerializeField] private GameObject puzzleCompletedVFXGO;
	[SerializeField] private Animator puzzleCompletedVFXAnimator;

	[SerializeField] private float changePageDuration = 0.15f;
	[SerializeField] private Ease changePageEase = Ease.InOutElastic;
	
	[SerializeField] private bool enableSwipe = true;
	
	private const string _pageButtonPrefab = "UI/PuzzlePageButton";

	/// <summary>
	/// Parallel lists: index i holds the container and the button for page i+1, so Init clears and
	/// fills them together.
	/// </summary>
	private List<PuzzleContainerController> _puzzleContainersList = new List<PuzzleContainerController>();
	private List<PageButtonController>      _pageButtonsList = new List<PageButtonController>();
	/// <summary>
	/// Offsets in MoveContainerAfterOneFrame are relative to this value, and _ShowPagePuzzle skips
	/// the page equal to it, so the first Init(…, 1) does not move the container and relies on Init
	/// activating the first panel itself.
	/// </summary>
	private int                             _selectedPageNumber = 1; // Page at the beginning MUST be 1
	/// <summary>
	/// Init compares against this to skip a rebuild; DEBUG_ResetPuzzles nulls it to force one.
	/// </summary>
	private string                          _currentMachineId;
	/// <summary>
	/// True from the start of a page change until its tween completes; _ShowPagePuzzle ignores
	/// every request in between.
	/// </summary>
	private bool                            _isChangingPage;
	/// <summary>
	/// Cached after initialization and used to test which panels are fully on screen.
	/// </summary>
	private Camera                          _mainCamera;
	
	private IEnumerator Start()
	{
		while( !Singleton<InitializationManager>.Instance.IsReady() )
		{
			yield return null;
		}

		_mainCamera = Camera.main;

		Init( Singleton<PlayerManager>.Instance.GetCurrentMachine() );
	}

	/// <summary>
	/// Each seen piece triggers a completion check for its puzzle, so the chime and VFX follow the
	/// last missing piece.
	/// </summary>
	private void PlayerManager_Instance_OnPuzzlePieceMarkedAsSeen( string puzzleId, int index )
	{
		CheckIfPuzzleIsCompleted( puzzleId );
	}

	private IEnumerator TurnOffPuzzleCompleteVFX()
	{
		// Keeps the VFX object active until its animator stops playing, then deactivates it.
		while( puzzleCompletedVFXAnimator.IsAnimatorPlaying() )
		{
			yield return null;
		}

		puzzleCompletedVFXGO.SetActive( false );
	}
	
	public void CheckIfPuzzleIsCompleted( string puzzleId )
	{
		// The chime is skipped when no AudioManager instance exists, but the VFX is still shown.
		if( Singleton<PlayerManager>.Instance.IsPuzzleCompleted( puzzleId ) )
		{
			// Play the puzzle win-chime
			if( Singleton<AudioManager>.Instance != null )
			{
				Singleton<AudioManager>.Instance.PlaySfx( "puzzle-win" );
			}
			
			puzzleCompletedVFXGO.SetActive( true );
			StartCoroutine( TurnOffPuzzleCompleteVFX() );
		}
	}

	public void EnableSwipeDetection( bool shouldEnable )
	{
		// Unsubscribes first so repeated calls never add the handler twice; it is resubscribed
		// only when asked and there are at least two pages to swipe between.
		swipeDetector.detectionEnabled = false;
		swipeDetector.OnSwipeEvent -= SwipeDetector_OnSwipeEvent;
		
		if( shouldEnable && _puzzleContainersList != null && _puzzleContainersList.Count > 1 )
		{
			swipeDetector.OnSwipeEvent += SwipeDetector_OnSwipeEvent;
			swipeDetector.detectionEnabled = true;
		}
	}

	private void SwipeDetector_OnSwipeEvent( SwipeDetectorController.Direction direction )
	{
		// RIGHT goes to the previous page and LEFT to the next; _ShowPagePuzzle also rejects any
		// page outside 1..Count.
		if( direction == SwipeDetectorController.Direction.RIGHT )
		{
			if( _selectedPageNumber <= 1 ) return;

			_ShowPagePuzzle( _selectedPageNumber - 1 );
		}

		if( direction == SwipeDetectorController.Direction.LEFT )
		{
			if( _selectedPageNumber > _pageButtonsList.Count ) return;

			_ShowPagePuzzle( _selectedPageNumber + 1 );
		}
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
		
		EnableSwipeDetection( enableSwipe );

		// Refreshes the pieces on the current page; when that page is already selected,
		// _ShowPagePuzzle returns without moving.
		RefreshSelectedPuzzle( _selectedPageNumber );
	}

	public override void HidePopup()
	{
		base.HidePopup();
		
		EnableSwipeDetection( false );
		
		// Check if there is any new puzzle piece to remove the notification icon
		if ( !Singleton<PlayerManager>.Instance.AreAnyUnseenPuzzlePieceInMachine() )
		{
			Singleton<NotificationButtonManager>.Instance.RemoveNotify( NotificationButtonManager.NotifyButtons.NEW_PUZZLE_PIECE );
		}

		// Also hides a completion VFX that may still be playing.
		if( puzzleCompletedVFXGO != null ) puzzleCompletedVFXGO.SetActive( false );
	}

	public void Init( string currentMachine, int selectedPageNumber = -1 )
	{
		// -1 means keep the page that is currently selected.
		if( selectedPageNumber == -1 ) selectedPageNumber = _selectedPageNumber;

		if( _currentMachineId == currentMachine )
		{
			// If we already loaded this machine's puzzles, we don't need to reload them
			RefreshSelectedPuzzle( selectedPageNumber );
			return;
		}

		// Remove previously loaded items
		_puzzleContainersList.Clear();
		// Both lists and both UI parents are emptied before the new machine's puzzles are built.
		puzzlesContainer.transform.RemoveAllChildren();

		_pageButtonsList.Clear();
		pagesContainer.RemoveAllChildren();

		_currentMachineId = currentMachine;
		List<PuzzleConfig> puzzlesList = Machine.GetPuzzlesByMachine( currentMachine );
		int pageNumber = 0;

		foreach( var puzzle in puzzlesList )
		{
			GameObject puzzlePrefab = AssetHelper.InstantiateAsset( puzzle.puzzleContainerPrefab, puzzlesContainer.transform );
			PuzzleContainerController puzzleContrl = puzzlePrefab.GetComponent<PuzzleContainerController>();
			puzzleContrl.Init( puzzle, this );
			// A panel starts active if it is fully visible from the camera, if it is the only
			// puzzle, or if it is the first one (pageNumber is still 0 here).
			puzzleContrl.wholePanelGO.SetActive( puzzleContrl.rectTransform.IsFullyVisibleFrom( _mainCamera ) || puzzlesList.Count == 1 || pageNumber == 0 );

			_puzzleContainersList.Add( puzzleContrl );

			// Create the corresponding page button
			GameObject pageButtonPrefab = AssetHelper.InstantiateAsset( _pageButtonPrefab, pagesContainer );
			PageButtonController pageButtonController = pageButtonPrefab.GetComponent<PageButtonController>();

			_pageButtonsList.Add( pageButtonController );

			// The pre-increment makes page numbers 1-based: the first button gets 1, the second
			// gets 2.
			pageButtonController.pageNum = ++pageNumber;
			pageButtonController.onTapAction = _ShowPagePuzzle;
			pageButtonController.isSelected = pageNumber == selectedPageNumber;
		}

		// Clamps to 1..Count: a request for page 5 with 3 puzzles gives 3, and 0 gives 1. With no
		// puzzles the result is 0, which _ShowPagePuzzle rejects.
		selectedPageNumber = Mathf.Min( _puzzleContainersList.Count, Mathf.Max( 1, selectedPageNumber ) );
		
		_ShowPagePuzzle( selectedPageNumber );
	}
	
	private void RefreshSelectedPuzzle( int thePage )
	{
		if( _puzzleContainersList == null || _puzzleContainersList.Count == 0 ) return;

		// Same clamp as in Init; the list is known to be non-empty here.
		thePage = Mathf.Min( _puzzleContainersList.Count, Mathf.Max( 1, thePage ) );

		PuzzleContainerController puzzleContrl = _puzzleContainersList[thePage - 1];
		puzzleContrl.RefreshAllPuzzlePiecesState();

		_ShowPagePuzzle( thePage );
	}

	private void _ShowPagePuzzle( int pagePressed )
	{
		// Order of guards: out-of-range pages, a page change already running, then the page that
		// is already shown.
		if( pagePressed <= 0 || pagePressed > _puzzleContainersList.Count ) return;
		if( _isChangingPage ) return;
		if( pagePressed == _selectedPageNumber ) return;

		_isChangingPage = true;
		
		for (int i = 0; i < _pageButtonsList.Count; i++)
		{
			// The assignment sets each button's isSelected to whether it is the pressed page, and
			// the if tests that value, so only the pressed button hides its new-content marker.
			if( _pageButtonsList[i].isSelected = i == pagePressed - 1 )
			{
				// Hide new content popup
				_pageButtonsList[i].HideNewContent();
			}
		}
        
		// Activated before the move so the target is visible while it slides in.
		_puzzleContainersList[pagePressed - 1].wholePanelGO.SetActive( true );
        
		StartCoroutine( MoveContainerAfterOneFrame( pagePressed ) );
	}

	private IEnumerator MoveContainerAfterOneFrame( int pagePressed )
	{
		yield return null;

		// The target panel's width is used as the step for every page crossed.
		Vector2 containerSize = _puzzleContainersList[pagePressed - 1].rectTransform.sizeDelta;
        
		// Move the container to that page
		var xNewPosition = puzzlesContainer.anchoredPosition.x + containerSize.x * ( _selectedPageNumber - pagePressed );
		
		// The container shifts by one panel width per page: with width 800, going from page 1 to
		// page 3 gives x − 1600, and going back from 3 to 1 gives x + 1600.
		puzzlesContainer.DOAnchorPos( new Vector3( xNewPosition, puzzlesContainer.anchoredPosition.y ), changePageDuration )
			.SetEase( changePageEase )
			.OnComplete( () =>
			{
				int index = 0;
				foreach( var p in _puzzleContainersList )
				{
					// After the slide, only the target page and any panel fully visible from the
					// camera stay active.
					p.wholePanelGO.SetActive( index == pagePressed - 1 || p.rectTransform.IsFullyVisibleFrom( _mainCamera ) );
					
					// Update all the pieces state to make sure any new piece gets added properly
					p.RefreshAllPuzzlePiecesState();
					
					index++;
				}

				// Releases the lock only when the tween completes, so taps and swipes during the
				// slide are dropped.
				_isChangingPage = false;
			} );

		// The selected page is updated as soon as the tween starts, not when it finishes.
		_selectedPageNumber = pagePressed;
	}
	
	public void DEBUG_GivePuzzlePiece()
	{
		Singleton<RewardManager>.Instance.RewardPuzzlePieceToPlayer();
	}

	public void DEBUG_ResetPuzzles()
	{
		Singleton<PlayerManager>.Instance.DEBUG_ResetAllPuzzles();
		// Clearing the id makes Init rebuild every container so the reset state is shown.
		_currentMachineId = null;
		Init( Singleton<PlayerManager>.Instance.GetCurrentMachine() );
		ShowPopup();
	}

	private void OnDestroy()
	{
		// Detaches the swipe handler in case the popup is destroyed while it is visible.
		if( swipeDetector != null ) swipeDetector.OnSwipeEvent -= SwipeDetector_OnSwipeEvent;
	}

	private void OnDisable()
	{
		// Stops pending page moves and VFX shutdown coroutines, and hides the VFX directly.
		StopAllCoroutines();
		if( puzzleCompletedVFXGO != null ) puzzleCompletedVFXGO.SetActive( false );
	}
}

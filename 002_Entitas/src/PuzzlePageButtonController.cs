/*
 * A page button that shows its new-content badge when a puzzle piece is granted for the puzzle on
 * its page. The badge is hidden again once no unseen pieces remain in that puzzle. It subscribes
 * to PlayerManager events only after initialization reports ready, and it unsubscribes when
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzlePageButtonController : PageButtonController
{
    private IEnumerator Start()
    {
        // PlayerManager is used only after InitializationManager is ready, so subscription is
        // deferred frame by frame until then.
        while (!Singleton<InitializationManager>.Instance.IsReady())
        {
            yield return null;
        }
        PlayerManager.Instance.OnNewPuzzlePieceGranted += PlayerManager_Instance_OnNewPuzzlePieceGranted;
        PlayerManager.Instance.OnPuzzlePieceMarkedAsSeen += PlayerManager_Instance_OnPuzzlePieceMarkedAsSeen;
    }

    private void PlayerManager_Instance_OnPuzzlePieceMarkedAsSeen(string puzzleId, int index)
    {
        //Must check if there is another piece unseen, so the indicator should still be visible
        bool _unseenPieces = PlayerManager.Instance.AreAnyUnseenPuzzlePieceInPuzzle(puzzleId);
        if (!_unseenPieces)
        {
            HideNewContent();
        }
    }

    private void PlayerManager_Instance_OnNewPuzzlePieceGranted(string puzzleId, int index)
    {
        PuzzleConfig puzzle = PuzzleConfig.GetPuzzleById(puzzleId);
        // For example, a puzzle at index 2 within its machine maps to page 3, so only the button
        // whose pageNum is 3 shows the badge.
        int _pageIndex = PuzzleConfig.GetPuzzleIndexInMachine(puzzle.machineId,puzzleId) + 1; //+1 because the index is 0-based
        if (this.pageNum == _pageIndex)
        {
            ShowNewContent();
        }
    }

    private void OnDestroy()
    {
        // The null check covers teardown where PlayerManager is already gone. Unsubscribing keeps
        // the event from calling into a destroyed button.
        if(PlayerManager.Instance != null)
        {
            PlayerManager.Instance.OnNewPuzzlePieceGranted -= PlayerManager_Instance_OnNewPuzzlePieceGranted;
            PlayerManager.Instance.OnPuzzlePieceMarkedAsSeen -= PlayerManager_Instance_OnPuzzlePieceMarkedAsSeen;
        }
    }
}

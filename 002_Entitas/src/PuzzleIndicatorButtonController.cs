/*
 * Gallery shortcut: clears the attached notification, then opens the puzzle gallery popup at the
 * player's current machine and puzzle.
 */
using UnityEngine;

public class PuzzleIndicatorButtonController : MonoBehaviour
{
    [SerializeField] private NotifyController nc = null;

    public void OnButtonTap()
    {
        GoToPuzzleGallery();
    }

    private void GoToPuzzleGallery()
    {
        if (nc != null) // clear notify controller
        {
            nc.OnClick();
        }

        PopupPuzzleGalleryController puzzlePopup = Singleton<PopupManager>.Instance.GetPopup("PopupPuzzleGallery").GetComponent<PopupPuzzleGalleryController>();

        if (puzzlePopup != null)
        {
            string currentMachine = Singleton<PlayerManager>.Instance.GetCurrentMachine();
            // The puzzle index is turned 1-based before it is passed to the popup: an index of 0
            // in the machine opens as 1.
            int puzzleIntex = PuzzleConfig.GetPuzzleIndexInMachine(currentMachine, Singleton<PlayerManager>.Instance.GetCurrentPuzzleId()) + 1;

            puzzlePopup.Init(currentMachine, puzzleIntex);
            puzzlePopup.ShowPopup();
        }
    }
}

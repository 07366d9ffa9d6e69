/*
 * Builds and runs one puzzle card in the puzzle gallery. Init reads the player's progress and
 * either shows the finished illustration, or lays out one tappable piece per puzzle slot over it.
 * Tapping a ready piece reports back through a callback, which marks the piece seen, advances the
 * counter and restarts the hint timer. When the counter reaches the piece total, the pieces are
 * destroyed and the card switches to its completed look. The piece list is state shared by every
 * method here: once it is empty, the refresh and hint methods return early.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleContainerController : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI titleTMPro = null;

    [SerializeField] Text titleText = null;

    [SerializeField] Transform puzzleIlustrationContainer = null;

    [SerializeField] GridLayoutGroup puzzlePiecesGrid = null;

    [SerializeField] TextMeshProUGUI youHaveText = null;

    [SerializeField] GameObject completedCanvasGO = null;

    [SerializeField] GameObject normalCanvasGO = null;

    public GameObject wholePanelGO;

    /// <summary>
    /// Seconds to wait after enabling or after a tap before a hint finger appears on a ready piece.
    /// </summary>
    [SerializeField] float showTeachingFingerAfter = 3.1f;

    [SerializeField] Text worldTitle;

    private RectTransform _rectTransform;

    private const string _puzzlePiecePrefab = "Puzzle/PuzzlePiece";

    private PuzzleConfig _puzzleConfig;

    /// <summary>
    /// Kept locally and incremented on each tap rather than re-read, so the completion check below
    /// compares against this running count.
    /// </summary>
    private int _discoveredPiecesAmount;

    private PuzzleIllustrationController _illustrationController;

    private PopupPuzzleGalleryController _parentController;

    /// <summary>
    /// Index in this list matches the piece index passed to PlayerManager queries and callbacks.
    /// </summary>
    List<PuzzlePieceController> _piecesList = new List<PuzzlePieceController>();

    /// <summary>
    /// Lazily cached RectTransform of this card.
    /// </summary>
    public RectTransform rectTransform
    {
        get
        {
            if(_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }

    /// <summary>
    /// Must be called once after instantiation, with a non-null config; the grid size and the piece
    /// count both come from it.
    /// </summary>
    public void Init(PuzzleConfig puzzleConfig, PopupPuzzleGalleryController parentController)
    {
        _puzzleConfig = puzzleConfig;

        _parentController = parentController;

        _discoveredPiecesAmount = Singleton<PlayerManager>.Instance.GetPuzzleDiscoveredPiecesAmount(_puzzleConfig.id);

        GameObject illustration = AssetHelper.InstantiateAsset(puzzleConfig.puzzlePrefab, puzzleIlustrationContainer);

        _illustrationController = illustration.GetComponent<PuzzleIllustrationController>();

        // A puzzle counts as finished here only if it is completed and has no unseen pieces; a
        // completed puzzle with a piece still to reveal takes the normal path, so the player can
        // tap that piece.
        bool isPuzzleComplete = Singleton<PlayerManager>.Instance.IsPuzzleCompleted(_puzzleConfig.id) && !Singleton<PlayerManager>.Instance.AreAnyUnseenPuzzlePieceInPuzzle(_puzzleConfig.id);

        _illustrationController.EnableAnimation(isPuzzleComplete);

        completedCanvasGO.SetActive(isPuzzleComplete);
        normalCanvasGO.SetActive(!isPuzzleComplete);

        // Finished path: the counter shows the full total (e.g. "12/12"), no pieces are created,
        // and completion is shown without confetti or a parent callback.
        if (isPuzzleComplete)
        {
            SetYouHaveText(_puzzleConfig.amountOfPieces);
            DisplayPuzzleAsCompleted(false);
            return;
        }

        SetYouHaveText(_discoveredPiecesAmount);

        string hintText = Singleton<LocalizationManager>.Instance.GetLocalizationText(_puzzleConfig.hintDescription);

        if(titleTMPro != null)
        {
            titleTMPro.text = hintText;
        }
        if(titleText != null)
        {
            titleText.text = hintText;
        }

        worldTitle.text = Singleton<LocalizationManager>.Instance.GetLocalizationText(puzzleConfig.machineId + "_name");

        // Cells divide the grid evenly: a 600x400 grid with 3 columns and 2 rows gives 200x200
        // cells.
        Vector2 gridSize = puzzlePiecesGrid.GetComponent<RectTransform>().sizeDelta;

        float x = gridSize.x / _puzzleConfig.columns;
        float y = gridSize.y / _puzzleConfig.rows;

        puzzlePiecesGrid.cellSize = new Vector2(x, y);

        // Pieces are added before their state is refreshed, so index i is already valid in the
        // list when RefreshOnePuzzlePieceState runs.
        for (int i = 0; i < _puzzleConfig.amountOfPieces; i++)
        {
            GameObject instantiatedPiece = AssetHelper.InstantiateAsset(_puzzlePiecePrefab, puzzlePiecesGrid.transform);

            PuzzlePieceController pieceController = instantiatedPiece.GetComponent<PuzzlePieceController>();

            _piecesList.Add(pieceController);

            RefreshOnePuzzlePieceState(i);
        }
    }

    /// <summary>
    /// Re-reads every piece state and the discovered count from PlayerManager. It does nothing on a
    /// completed card, whose piece list is empty.
    /// </summary>
    public void RefreshAllPuzzlePiecesState()
    {
        if (_piecesList == null || _piecesList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < _piecesList.Count; i++)
        {
            RefreshOnePuzzlePieceState(i);
        }

        _discoveredPiecesAmount = Singleton<PlayerManager>.Instance.GetPuzzleDiscoveredPiecesAmount(_puzzleConfig.id);
        SetYouHaveText(_discoveredPiecesAmount);

    }

    /// <summary>
    /// Out-of-range indexes are ignored. An unseen piece takes priority over a discovered one; a
    /// piece that is neither stays NONE.
    /// </summary>
    public void RefreshOnePuzzlePieceState(int theIndex)
    {
        if (_piecesList == null || _piecesList.Count == 0 || theIndex >= _piecesList.Count)
        {
            return;
        }

        PuzzlePieceState pieceState = PuzzlePieceState.NONE;

        if (Singleton<PlayerManager>.Instance.IsPuzzlePieceUnseen(_puzzleConfig.id, theIndex))
        {
            pieceState = PuzzlePieceState.READY_TO_DISCOVER;
        }
        else if (Singleton<PlayerManager>.Instance.IsPuzzlePieceAlreadyDiscovered(_puzzleConfig.id, theIndex))
        {
            pieceState = PuzzlePieceState.DISCOVERED;
        }

        PuzzlePieceController piece = _piecesList[theIndex];

        // The callback runs after the piece has already set its own state to DISCOVERED, so the
        // loop below skips the tapped piece.
        piece.Init(pieceState, () =>
        {
            // Cancels any pending hint so it cannot land on a piece after the tap.
            StopAllCoroutines();

            Singleton<PlayerManager>.Instance.MarkPuzzlePieceAsSeen(_puzzleConfig.id, theIndex);
            AddUnlockedPiece();

            foreach (PuzzlePieceController p in _piecesList)
            {
                if (p.GetState() == PuzzlePieceState.READY_TO_DISCOVER)
                {
                    p.DestroyTeachingFinger();
                }
            }

            CheckIfTeachingFingerShouldBeShown();

            return;
        });
    }

    /// <summary>
    /// Advances the local count by one and may trigger completion with confetti.
    /// </summary>
    void AddUnlockedPiece()
    {
        _discoveredPiecesAmount++;
        SetYouHaveText(_discoveredPiecesAmount);
        CheckIfPuzzleIsComplete();
    }

    /// <summary>
    /// Formats the counter as "discovered/total", e.g. "3/12".
    /// </summary>
    void SetYouHaveText(int currentAmount)
    {
        youHaveText.text = currentAmount.ToString() + "/" + _puzzleConfig.amountOfPieces.ToString();
    }

    /// <summary>
    /// Fires only when the running count reaches or passes amountOfPieces.
    /// </summary>
    void CheckIfPuzzleIsComplete()
    {
        if (_discoveredPiecesAmount < _puzzleConfig.amountOfPieces)
        {
            return;
        }

        DisplayPuzzleAsCompleted(true);
    }

    /// <summary>
    /// completedJustNow is true only when reached by a tap; it plays confetti and tells the parent
    /// gallery. The initial load passes false.
    /// </summary>
    void DisplayPuzzleAsCompleted(bool completedJustNow)
    {
        for (int i = 0; i < _piecesList.Count; i++)
        {
            // Clearing the list after destroying the pieces makes later refresh and hint calls
            // return early.
            Destroy(_piecesList[i].gameObject);
        }

        _piecesList.Clear();

        _illustrationController.EnableAnimation(true, completedJustNow);

        string hintText = Singleton<LocalizationManager>.Instance.GetLocalizationText(_puzzleConfig.completeDescription);

        if (titleTMPro != null)
        {
            titleTMPro.text = hintText;
        }
        if (titleText != null)
        {
            titleText.text = hintText;
        }

        completedCanvasGO.SetActive(true);
        normalCanvasGO.SetActive(false);

        if (completedJustNow && _parentController != null)
        {
            _parentController.CheckIfPuzzleIsCompleted(_puzzleConfig.id);
        }
    }

    /// <summary>
    /// OnEnable can run before Init; the empty piece list then stops the check.
    /// </summary>
    void OnEnable()
    {
        CheckIfTeachingFingerShouldBeShown();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Stopping coroutines first keeps at most one hint timer pending. The early return on an empty
    /// list also keeps the completion text from being overwritten by the hint text.
    /// </summary>
    void CheckIfTeachingFingerShouldBeShown()
    {
        StopAllCoroutines();

        if (_piecesList == null || _piecesList.Count == 0)
        {
            return;
        }

        int unseenPiecesAmount = Singleton<PlayerManager>.Instance.GetPuzzleUnseenPiecesAmount(_puzzleConfig.id);

        if(unseenPiecesAmount > 0)
        {
            StartCoroutine(ShowTeachingFingerAfterSeconds(showTeachingFingerAfter));
        }

        string hintText = Singleton<LocalizationManager>.Instance.GetLocalizationText(_puzzleConfig.hintDescription);

        if (titleTMPro != null)
        {
            titleTMPro.text = hintText;
        }
        if (titleText != null)
        {
            titleText.text = hintText;
        }
    }

    /// <summary>
    /// Re-checks after the delay, because pieces may have been tapped or destroyed in the meantime.
    /// </summary>
    IEnumerator ShowTeachingFingerAfterSeconds(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (_piecesList == null || _piecesList.Count == 0)
        {
            yield break;
        }

        if (!Singleton<PlayerManager>.Instance.AreAnyUnseenPuzzlePieceInPuzzle(_puzzleConfig.id))
        {
            yield break;
        }

        // Only the first ready piece gets a finger.
        for (int i = 0; i < _piecesList.Count; i++)
        {
            if (_piecesList[i].GetState() == PuzzlePieceState.READY_TO_DISCOVER)
            {
                _piecesList[i].InstantiateTeachingFinger();
                yield break;
            }
        }
    }


}

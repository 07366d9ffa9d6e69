/*
 * Shows the popup for a newly gained puzzle piece and links onward to the puzzle gallery. The
 * machine used for the title and the gallery lookup comes from the "LastPuzzleMachine" preference,
 * falling back to the current machine. GoToPuzzleGallery deletes that preference once it has
 * opened the gallery.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopupGetPuzzleController : PopupBaseController
{
    #region Variables
    [SerializeField] private TextMeshProUGUI hintDescription;
    [SerializeField] private Text worldTitle;
    #endregion

    #region MAIN_METHODS
    public void Init(int quantity)
    {
        Singleton<NotificationButtonManager>.Instance.Notify(NotificationButtonManager.NotifyButtons.NEW_PUZZLE_PIECE, true); 

        // Resolves the current puzzle id to its config and localizes that puzzle's hint key.
        hintDescription.text = Singleton<LocalizationManager>.Instance.GetLocalizationText( PuzzleConfig.GetPuzzleById( Singleton<PlayerManager>.Instance.GetCurrentPuzzleId() ).hintDescription );

        if( Singleton<AudioManager>.Instance != null )
        {
            Singleton<AudioManager>.Instance.PlaySfx("EggHatching", 1f, false);
        }
        ShowPopup();

    }

    public override void ShowPopup()
    {
        base.ShowPopup();
        // Set after base.ShowPopup on every show, so the title follows whichever machine the
        // preference holds at that moment, looked up as the machine id plus "_name".
        worldTitle.text = Singleton<LocalizationManager>.Instance.GetLocalizationText( PlayerPrefs.GetString( "LastPuzzleMachine", Singleton<PlayerManager>.Instance.GetCurrentMachine()  ) +"_name" );
    }

    public void GoToPuzzleGallery()
    {
        PopupPuzzleGalleryController popupItemsPieces = Singleton<PopupManager>.Instance.GetPopup( "PopupPuzzleGallery" ).GetComponent<PopupPuzzleGalleryController>();
        if( popupItemsPieces != null )
        {
            var machine = Singleton<PlayerManager>.Instance.GetCurrentMachine();
            var index = PuzzleConfig.GetPuzzleIndexInMachine( PlayerPrefs.GetString( "LastPuzzleMachine" , machine ),Singleton<PlayerManager>.Instance.GetCurrentPuzzleId());
            index += 1; // 1 is the front

            popupItemsPieces.Init( PlayerPrefs.GetString( "LastPuzzleMachine" , machine ), index );
            popupItemsPieces.ShowPopup();
            // Cleared only when the gallery popup was found; this popup hides itself either way.
            PlayerPrefs.DeleteKey("LastPuzzleMachine");
        }

        HidePopup();
    }
    #endregion
}

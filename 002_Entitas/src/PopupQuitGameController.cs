/*
 * Popup whose only action quits the application through Application.Quit.
 */
using UnityEngine;

public class PopupQuitGameController : PopupBaseController
{
    public void QuitGame()
    {
        Application.Quit();
    }
}

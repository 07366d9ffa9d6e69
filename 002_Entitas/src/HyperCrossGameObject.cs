/*
 * Groups the icon, name and install-button views of one game entry: assigning game pushes it to
 * each assigned child, whose own setters redraw them.
 */
using UnityEngine;
using RensaVia.CrossPromotion;
using UnityEngine.UI;

public class HyperCrossGameObject : MonoBehaviour
{
    private HyperGame _game;
    public HyperGame game {
        get{
            return _game;
        }
        set {
            _game = value;
            Refresh();
        }
    }

    public HyperCrossGameIcon storeIcon;
    public HyperCrossGameName gameName;
    public HyperCrossInstallButton installButton;

    public void Refresh()
    {
        // Unassigned child references are skipped; a null game reaches the children, whose Refresh
        // returns early and leaves the old visuals.
        if(storeIcon != null)
            storeIcon.game = game;

        if(gameName != null)
            gameName.game = game;

        if(installButton != null)
            installButton.game = game;
    }
}

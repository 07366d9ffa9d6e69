/*
 * Wires the Button on this object to open the assigned game's Android store link; each game
 * assignment rebuilds the click listener.
 */
using UnityEngine;
using RensaVia.CrossPromotion;
using UnityEngine.UI;

[RequireComponent (typeof(Button))]
public class HyperCrossInstallButton : MonoBehaviour
{
    private Button _button;
    public Button button {
        get {
            if(_button == null) {
                _button = GetComponent<Button>();
            }
            return _button;
        }
        set {
            _button = value;
            Refresh();
        }
    }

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

    private void Awake()
    {
        Refresh();
    }

    public void Refresh()
    {
        if(game == null)
            return;

        // Clearing first stops repeated assignments from stacking listeners; this removes only
        // listeners added from code, not ones set in the inspector.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => { InstallGame(); });
    }

    public void InstallGame()
    {
        Application.OpenURL(game.androidLink);
    }
}

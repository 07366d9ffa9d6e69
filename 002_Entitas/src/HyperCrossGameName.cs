/*
 * Writes the assigned game's name into a UI Text on this object; setting game or text redraws it,
 * and a null game leaves the text unchanged.
 */
using UnityEngine;
using RensaVia.CrossPromotion;
using UnityEngine.UI;

public class HyperCrossGameName : MonoBehaviour
{
    private Text _text;
    public Text text {
        get {
            if (_text == null) {
                // No RequireComponent here, so this can return null if the object has no Text.
                _text = GetComponent<Text>();
            }
            return _text;
        }
        set {
            _text = value;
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

        text.text = game.name;
    }
}

/*
 * Shows or hides one target GameObject. The target is the serialized override when set, otherwise
 * this object's first child, cached on first lookup. Awake seeds isActive from the target's own
 * active flag, so the first Toggle flips its real state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToggleChildGameObjectBehaviour : MonoBehaviour {

    [SerializeField]
    private GameObject overrideGameObjectToToggle;
    private GameObject _gameObjectToToggle;
    /// <summary>
    /// The override is checked on every access and wins even after a child was cached. Returns null
    /// when there is neither an override nor any child.
    /// </summary>
    protected GameObject gameObjectToToggle {
        get {
            if (overrideGameObjectToToggle != null) {
                _gameObjectToToggle = overrideGameObjectToToggle;
            }
            else if (_gameObjectToToggle == null && this.gameObject.transform.childCount > 0) {
                _gameObjectToToggle = this.gameObject.transform.GetChild(0).gameObject;
            }
            return _gameObjectToToggle;
        }
    }
    private bool isActive;

    void Awake () {
        if (gameObjectToToggle == null) {
            isActive = false;
            return;
        }
        isActive = gameObjectToToggle.activeSelf;
    }
	
	/// <summary>
	/// Returns the new state, or false when there is no target. It flips the locally tracked flag
	/// rather than rereading activeSelf.
	/// </summary>
	public bool Toggle () {
        if (gameObjectToToggle == null) {
            return false;
        }
        isActive = !isActive;
        gameObjectToToggle.gameObject.SetActive(isActive);
        return isActive;
    }
}

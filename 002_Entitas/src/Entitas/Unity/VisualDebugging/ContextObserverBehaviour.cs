/*
 * Keeps a scene object in step with a context observer. Init stores the observer and runs Update
 * at once. Each Update renames the observer's game object from its ToString, or destroys this
 * object when no observer is set. Destroying the object deactivates the observer.
 */
using UnityEngine;

namespace Entitas.Unity.VisualDebugging {
    /// <summary>
    /// Update also runs in the editor, so names stay current outside play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class ContextObserverBehaviour : MonoBehaviour {

        ContextObserver _contextObserver;

        public ContextObserverBehaviour() {
        }
        public ContextObserver contextObserver { get { return _contextObserver; } }

        public void Init(ContextObserver contextObserver) {
            _contextObserver = contextObserver;
            Update();
        }

        void Update() {
            if (_contextObserver == null) {
                gameObject.DestroyGameObject();
            } else {
                if(_contextObserver.gameObject != null) {
                    _contextObserver.gameObject.name = _contextObserver.ToString();
                }
            }
        }

        void OnDestroy() {
            if (_contextObserver != null) {
                _contextObserver.Deactivate();
            }
        }
    }

}

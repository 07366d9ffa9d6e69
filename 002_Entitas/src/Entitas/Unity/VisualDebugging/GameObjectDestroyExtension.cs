/*
 * Lets any GameObject destroy itself: via Object.Destroy, deferred until the frame ends, in play mode;
 * at once via Object.DestroyImmediate in edit mode, where a deferred destroy is refused.
 */
using UnityEngine;

namespace Entitas.Unity.VisualDebugging {
    public static class GameObjectDestroyExtension {
        public static void DestroyGameObject(this GameObject gameObject) {
            if (Application.isPlaying) {
                Object.Destroy(gameObject);
            } else {
                Object.DestroyImmediate(gameObject);
            }
        }
    }
}

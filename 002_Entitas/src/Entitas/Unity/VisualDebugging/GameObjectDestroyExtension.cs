/*
 * Lets any GameObject destroy itself via Object.Destroy, deferred until the frame ends.
 */
using UnityEngine;

namespace Entitas.Unity.VisualDebugging {
    public static class GameObjectDestroyExtension {
        public static void DestroyGameObject(this GameObject gameObject) {
            Object.Destroy(gameObject);
        }
    }
}

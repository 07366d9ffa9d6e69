/*
 * Holds a DebugSystems reference on a scene object: Init stores it and the systems property
 * returns it, with no other behaviour.
 */
using Entitas;
using UnityEngine;

namespace Entitas.Unity.VisualDebugging {
    public class DebugSystemsBehaviour : MonoBehaviour {

        DebugSystems _systems;

        public DebugSystemsBehaviour() {
        }
        public DebugSystems systems {
            get {
                return _systems;
            }
        }

        public void Init(DebugSystems systems) {
            _systems = systems;
        }

    }
}

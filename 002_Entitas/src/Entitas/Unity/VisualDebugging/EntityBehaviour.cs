/*
 * Mirrors one entity as a scene object. Init subscribes to the entity's release event and names
 * the object at once, and Update renames it whenever the entity's ToString changes. Release
 * destroys the object, and OnDestroy then removes the handler.
 */
using UnityEngine;

namespace Entitas.Unity.VisualDebugging {

    [ExecuteInEditMode]
    public class EntityBehaviour : MonoBehaviour {

        Context _context;
        Entity _entity;
        /// <summary>
        /// Last name applied, so the object is renamed only when the entity's text differs from it.
        /// </summary>
        string _cachedName;

        public EntityBehaviour() {
        }
        public Context context { get { return _context; } }
        public Entity entity { get { return _entity; } }

        public void Init(Context context, Entity entity) {
            _context = context;
            _entity = entity;
            _entity.OnEntityReleased += onEntityReleased;
            Update();
        }

        void onEntityReleased(Entity e) {
            gameObject.DestroyGameObject();
        }

        void Update() {
            if(_entity != null && _cachedName != _entity.ToString()) {
                name = _cachedName = _entity.ToString();
            }
        }

        void OnDestroy() {
            if(_entity != null) {
                _entity.OnEntityReleased -= onEntityReleased;
            }
        }
    }

}

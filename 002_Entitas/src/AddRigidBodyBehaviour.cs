/*
 * Caches the object's Rigidbody2D in Awake, and when the view controller raises OnInit, adds it to
 * the linked entity.
 */
using UnityEngine;

public class AddRigidBodyBehaviour : BaseBehaviour {

    Rigidbody2D _rigidBody;

    public override void Awake() {
        base.Awake();
        _rigidBody = GetComponent<Rigidbody2D>();
    }

    public override void Init() {
        _link.entity.AddRigidBody2D(_rigidBody);
    }
}

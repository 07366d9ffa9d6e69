/*
 * Unity view for an Entitas entity: exposes local position, renderers and colliders, raises OnInit
 * when activated, and links an entity to this object.
 */
using UnityEngine;

public class ViewController : MonoBehaviour {
	public delegate void Init ();

	public event Init OnInit;

	public Vector3 position {
		get {
			return gameObject.transform.localPosition;
		}
		set {
			gameObject.transform.localPosition = value;
		}
	}

	public Renderer[] renderers {
		get {
			// Each read searches the children again and returns a new array.
			return gameObject.GetComponentsInChildren<Renderer> ();
		}
	}

	public BoxCollider2D ViewBoxCollider {
		get {
			return gameObject.GetComponent<BoxCollider2D> ();
		}
	}

	public CircleCollider2D ViewCircleCollider {
		get {
			return gameObject.GetComponent<CircleCollider2D> ();
		}
	}

	public virtual void TriggerInit () {
		// The object is activated before OnInit fires, so handlers see it active.
		gameObject.SetActive (true);
		if (OnInit != null) {
			OnInit ();
		}
	}

	public virtual void Link (Entitas.Entity entity, Entitas.Context context) {
		gameObject.Link (entity, context);
	}
}

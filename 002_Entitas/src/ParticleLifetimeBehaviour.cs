/*
 * Gives the linked entity a lifetime equal to its particle duration, unless it has one, and starts
 * the particles.
 */
using UnityEngine;

public class ParticleLifetimeBehaviour : BaseBehaviour {
	[SerializeField] private ParticleSystem _particles;

	public override void Awake () {
		base.Awake ();
		// Overrides any Inspector value with the first ParticleSystem on this object or its
		// children.
		_particles = GetComponentInChildren<ParticleSystem> ();
	}

	public override void Init () {
		_link = gameObject.GetComponent<EntityLink> ();

		if (!_link.entity.hasLifeTime) {
			_link.entity.AddLifeTime (_particles.main.duration);
		}

		_particles.Play ();
	}
}

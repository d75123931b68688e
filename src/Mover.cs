using UnityEngine;

/// <summary>
/// Moves in a straight line at magnitude units a second from a random direction, spins at
/// rotVelocity degrees a second, and bounces off what it hits.
/// </summary>
public class Mover : MonoBehaviour {
	public float magnitude = 3.0f;
	public float originalMagnitude;
	public float rotVelocity = 90.0f;
	private Vector3 direction;

	/// <summary>
	/// Runs as the mover appears, so a power-up that changes the speed of a mover spawned in the
	/// same frame finds originalMagnitude already taken.
	/// </summary>
	void OnEnable() {
		originalMagnitude = magnitude;
		double angle = UnityEngine.Random.value * 2.0 * System.Math.PI;
		direction = new Vector3((float)System.Math.Cos(angle), (float)System.Math.Sin(angle), 0);
	}

	public virtual void DoUpdate(float deltaTime) {
		transform.position += direction * (magnitude * deltaTime);
		transform.Rotate(0, 0, rotVelocity * deltaTime);
	}

	protected virtual void OnCollisionEnter2D(Collision2D coll) {
		Vector3 normal = coll.contacts[0].normal;
		float along = Vector3.Dot(direction, normal);
		// Only a mover heading into what it hit turns back.
		if (along < 0) {
			direction = direction - normal * (2.0f * along);
		}
	}
}

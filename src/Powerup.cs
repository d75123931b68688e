using UnityEngine;
using HHZ;

/// <summary>
/// A mover that a chomping mouth picks up: ApplyPowerup gives its effect to that zombie's player,
/// and the subclass counts timer down from applyTime until the effect wears off.
/// </summary>
public abstract class Powerup : Mover {
	public BrainSpawner spawner;
	public float applyTime = 5.0f;
	protected bool applying;
	protected float timer;

	protected abstract void ApplyPowerup(Player player);

	private void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Mouth" && !applying) {
			Zombie zombie = other.GetComponentInParent<Zombie>();
			if (zombie && zombie.isChomping) {
				ApplyPowerup(zombie.player);
			}
		}
	}

	/// <summary>
	/// Like a brain, a power-up that leaves the arena is put back in it.
	/// </summary>
	private void OnTriggerExit2D(Collider2D other) {
		if (other.tag == "Respawn") {
			transform.position = other.transform.position;
		}
	}
}

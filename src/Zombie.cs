using UnityEngine;
using HHZ;

/// <summary>
/// A seat's zombie: its sprite's colour, its lead marker, its animations, and the mouth that it
/// pushes out over the board and back to chomp.
/// </summary>
public class Zombie : MonoBehaviour {
	public enum AnimClipType {
		idle, chomp, stunned
	}

	public Player player;
	public bool isChomping;
	public Color originalColor;

	public tk2dSprite sprite;
	public GameObject mouth;
	public GameObject leadMarker;
	/// <summary>
	/// One per AnimClipType, in its order.
	/// </summary>
	public Animation[] animations;
	/// <summary>
	/// The mouth's local position at the height of a chomp; it rests at zero.
	/// </summary>
	public Vector3 chompReach;
	public float chompTime = 0.5f;

	private float chompSpeed = 1.0f;
	private float chompTimer;
	private AnimClipType currentClip;

	void Awake() {
		originalColor = sprite.color;
	}

	public Color GetColor() {
		return sprite.color;
	}

	public void SetColor(Color color) {
		sprite.color = color;
	}

	/// <summary>
	/// 1 is the normal rate; above it chomps are quicker, below it slower.
	/// </summary>
	public void SetChompSpeed(float speed) {
		chompSpeed = speed;
	}

	public bool InTheLead {
		set { leadMarker.SetActive(value); }
	}

	/// <summary>
	/// The clip returned becomes the zombie's current one, so a chomp that ends during a stun leaves
	/// the zombie stunned.
	/// </summary>
	public Animation Animation(AnimClipType clip) {
		currentClip = clip;
		return animations[(int)clip];
	}

	/// <summary>
	/// The touch area's message. Does nothing while chomping, or while a stun holds isChomping.
	/// </summary>
	public void Chomp() {
		if (isChomping) {
			return;
		}
		isChomping = true;
		chompTimer = chompTime;
		Animation(AnimClipType.chomp).Play();
	}

	public void DoUpdate(float deltaTime) {
		if (chompTimer <= 0) {
			return;
		}
		chompTimer -= deltaTime * chompSpeed;
		if (chompTimer > 0) {
			// Out to chompReach by half time, back by the end.
			float reach = 1.0f - System.Math.Abs(2.0f * chompTimer / chompTime - 1.0f);
			mouth.transform.localPosition = chompReach * reach;
		} else {
			mouth.transform.localPosition = Vector3.zero;
			if (currentClip == AnimClipType.chomp) {
				isChomping = false;
				Animation(AnimClipType.idle).Play();
			}
		}
	}
}

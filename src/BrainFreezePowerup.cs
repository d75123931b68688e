/*
 * Powerup that divides the speed of every brain under the spawner by speedDivider and tints it
 * frozenColor. After applyTime seconds it sets each brain back to its originalMagnitude and a
 * white tint. Only brains present at pickup are slowed, but the reset covers all brains present at
 * expiry.
 */
using UnityEngine;
using HHZ;

public class BrainFreezePowerup : Powerup
{
	public float speedDivider = 3;

	public Color frozenColor = Color.blue;
	
	
	protected override void ApplyPowerup (Player player)
	{
		player.roundStats[GameMode.Stat.BRAIN_FREEZES_EATEN]++;
		
		FloatingText
			.ShowText("Brain Freeze!", player.zombie.transform.position, frozenColor, 5.0f);
		
		applying = true;
		timer = applyTime;
		
		renderer.enabled = false;
		collider2D.enabled = false;
		
		Brain[] brains = spawner.GetComponentsInChildren<Brain>();
		foreach(Brain b in brains)
		{
			FreezeBrain(b);
		}
	}
	
	public void FreezeBrain(Brain b)
	{
		// With speedDivider 3, a magnitude of 6 becomes 2. Unfreezing does not multiply back; it
		// returns to originalMagnitude.
		b.magnitude = b.magnitude / speedDivider;
		tk2dSprite s = b.GetComponent<tk2dSprite>();
		s.color = frozenColor;
	}
	
	private void UnFreezeBrain(Brain b)
	{
		b.magnitude = b.originalMagnitude;
		tk2dSprite s = b.GetComponent<tk2dSprite>();
		s.color = Color.white;
	}
	
	private void UnfreezeBrains()
	{
		// Clearing the flag lets the spawner roll for a new powerup on its next update.
		spawner.powerupInPlay = false;
		Brain[] brains = spawner.GetComponentsInChildren<Brain>();
		foreach(Brain b in brains)
		{
			UnFreezeBrain(b);
		}
	}
	
	public override void DoUpdate (float deltaTime)
	{
		base.DoUpdate(deltaTime);
		
		if (applying)
		{
			timer -= deltaTime;
			if (timer <= 0)
			{
				UnfreezeBrains();
				spawner.Remove(gameObject);
			}
		}
	}
}

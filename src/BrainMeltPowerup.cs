/*
 * Powerup that sets its eater's scoreMultiplier and tints the eater's zombie and every brain under
 * the spawner burnColor for applyTime seconds. On expiry, ExtinguishBrains sets the multiplier
 * back to 1, restores the zombie's originalColor, turns all current brains white and frees the
 * spawner's powerup slot. The object is then queued for removal.
 */
using UnityEngine;
using HHZ;

public class BrainMeltPowerup : Powerup
{
	public GameObject burnEffectPrefab;
	
	/// <summary>
	/// Held so that expiry resets the multiplier and colour of the same player.
	/// </summary>
	private Player powerupOwner;
	public float speedDivider = 3;
	public Color burnColor = Color.red;
	public int scoreMultiplier = 2;
	
	protected override void ApplyPowerup (Player player)
	{
		powerupOwner = player;
		// The multiplier stays in force until ExtinguishBrains resets it to 1.
		powerupOwner.scoreMultiplier = scoreMultiplier;
		// originalColor is not saved here, so expiry restores whatever value that field already
		// held.
		powerupOwner.zombie.SetColor(burnColor);
		
		player.roundStats[GameMode.Stat.BRAIN_MELTS_EATEN]++;
		
		FloatingText
			.ShowText("Brain Melt!", player.zombie.transform.position, burnColor, 5.0f);
		
		applying = true;
		timer = applyTime;
		
		renderer.enabled = false;
		collider2D.enabled = false;
		
		// Without a spawner no brains are tinted.
		if(spawner)
		{
			Brain[] brains = spawner.GetComponentsInChildren<Brain>();
			foreach(Brain b in brains)
			{
				BurnBrain(b);
			}
		}
	}
	
	public void BurnBrain(Brain b)
	{
		tk2dSprite s = b.GetComponent<tk2dSprite>();
		s.color = burnColor;
		if(burnEffectPrefab)
		{
		}
	}
	
	private void ExtinguishBrain(Brain b)
	{
		tk2dSprite s = b.GetComponent<tk2dSprite>();
		s.color = Color.white;
	}
	
	private void ExtinguishBrains()
	{
		spawner.powerupInPlay = false;
		// 1 is the multiplier value written back when the melt ends.
		powerupOwner.scoreMultiplier = 1;
		powerupOwner.zombie.SetColor(powerupOwner.zombie.originalColor);
		Brain[] brains = spawner.GetComponentsInChildren<Brain>();
		foreach(Brain b in brains)
		{
			ExtinguishBrain(b);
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
				ExtinguishBrains();
				spawner.Remove(gameObject);
			}
		}
	}
}

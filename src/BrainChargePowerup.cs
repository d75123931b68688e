/*
 * Powerup that speeds up the eater's zombie chomping and tints the zombie chargedColor for
 * applyTime seconds, with the pickup hidden and its collider off. DoUpdate counts the timer down,
 * then restores chomp speed 1 and the saved colour, clears the spawner's powerupInPlay flag and
 * queues the object for removal.
 */
using UnityEngine;
using HHZ;

public class BrainChargePowerup : Powerup
{
	public float chargeSpeed = 1.5f;
	public Color chargedColor;	
	private Player chargedPlayer;
	
	protected override void ApplyPowerup (Player player)
	{
		applying = true;
		timer = applyTime;
		
		renderer.enabled = false;
		collider2D.enabled = false;

		chargedPlayer = player;
		
		FloatingText
			.ShowText("Brain Charge!", player.zombie.transform.position, chargedColor, 5.0f);
		
		player.zombie.SetChompSpeed(chargeSpeed);
		
		// The current colour is saved before tinting so that DoUpdate can restore it at expiry.
		player.zombie.originalColor = player.zombie.GetColor();
		player.zombie.SetColor(chargedColor);
		
		player.roundStats[GameMode.Stat.BRAIN_CHARGES_EATEN]++;
	}
	
	public override void DoUpdate (float deltaTime)
	{
		base.DoUpdate(deltaTime);
		
		if (applying)
		{
			timer -= deltaTime;
			
			if (timer <= 0)
			{
				chargedPlayer.zombie.SetChompSpeed(1);
				chargedPlayer.zombie.SetColor(chargedPlayer.zombie.originalColor);
				
				spawner.powerupInPlay = false;
				spawner.Remove(gameObject);
			}
		}
	}
}

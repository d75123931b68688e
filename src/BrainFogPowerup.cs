/*
 * Powerup that slows and tints every zombie except the eater's for applyTime seconds. ApplyPowerup
 * records the eater, and FogZombies fogs each Player-tagged object other than the eater. When the
 * timer runs out, DoUpdate calls UnfogZombies, which restores chomp speed 1 and the saved colours
 * on the same set, then frees the spawner's powerup slot before removal.
 */
using UnityEngine;
using HHZ;

public class BrainFogPowerup : Powerup
{
	public float fogSpeed = 0.33f;
	public Color foggedColor;	

	/// <summary>
	/// Kept so that UnfogZombies skips the eater, whose zombie was never fogged and whose
	/// originalColor was not overwritten.
	/// </summary>
	private Player ignoredPlayer;
	
	protected override void ApplyPowerup (Player player)
	{
		applying = true;
		timer = applyTime;
		
		renderer.enabled = false;
		collider2D.enabled = false;
		
		ignoredPlayer = player;
		FogZombies(player);
	}

	private void FogZombies(Player player)
	{
		player.roundStats[GameMode.Stat.BRAIN_FOGS_EATEN]++;
		
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject p in players)
		{
			Player pl = p.GetComponent<Player>();
			if(pl != player)
			{
				// With the default fogSpeed the other zombies get chomp speed 0.33 instead of the
				// normal 1.
				pl.zombie.SetChompSpeed(fogSpeed);
				
				pl.zombie.originalColor = pl.zombie.GetColor();
				pl.zombie.SetColor(foggedColor);
				
				pl.roundStats[GameMode.Stat.BRAIN_FOGS_SUFFERED]++;
				
				// The text shows over each fogged zombie.
				FloatingText
					.ShowText("Brain Fog", pl.zombie.transform.position, foggedColor, 5.0f);
			}
		}
	}
	
	private void UnfogZombies()
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject p in players)
		{
			Player pl = p.GetComponent<Player>();
			// Player-tagged objects without a Player component are skipped.
			if(pl != null && pl != ignoredPlayer)
			{	
				pl.zombie.SetChompSpeed(1);
				pl.zombie.SetColor(pl.zombie.originalColor);
			}
		}
		spawner.powerupInPlay = false;
	}
	
	public override void DoUpdate (float deltaTime)
	{
		base.DoUpdate(deltaTime);
		
		if (applying)
		{
			timer -= deltaTime;
			
			if (timer <= 0)
			{
				UnfogZombies();
				spawner.Remove(gameObject);
			}
		}
	}
}

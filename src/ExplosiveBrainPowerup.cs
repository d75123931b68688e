/*
 * Powerup that stuns the eater's own zombie for applyTime seconds. It plays an explosion sound,
 * shows floating text, attaches a stun effect to the zombie, sets isChomping, tints the zombie and
 * plays the stunned animation. UnstunZombie reverses all of this and frees the spawner's powerup
 * slot. It runs when DoUpdate's timer expires and again when the object is destroyed, and clearing
 * stunnedPlayer makes the second call do nothing.
 */
using UnityEngine;
using CyraRix;
using HHZ;

public class ExplosiveBrainPowerup : Powerup
{
	public GameObject stunnedEffectPrefab;
	
	public AudioClip explosionSound;
	
	private Player stunnedPlayer;
	public Color stunnedColor = Color.magenta;
	
	private GameObject stunnedEffect;
	
	protected override void ApplyPowerup (Player player)
	{
		applying = true;
		timer = applyTime;
		
		renderer.enabled = false;
		collider2D.enabled = false;
		
		Globals.audioManager.PlaySFX(explosionSound);
		
		FloatingText
			.ShowText("Stunned!", player.zombie.transform.position, stunnedColor, 5.0f);
		
		StunZombie(player);
	}
	
	/// <summary>
	/// Runs if the object is destroyed before its timer ends, for example when ClearBrains destroys
	/// every mover, so the zombie is not left stunned.
	/// </summary>
	void OnDestroy()
	{
		UnstunZombie();
	}
	
	private void StunZombie(Player player)
	{
		stunnedPlayer = player;
		stunnedPlayer.roundStats[GameMode.Stat.EXPLOSIVE_BRAINS_EATEN]++;
		
		stunnedEffect = Instantiate(stunnedEffectPrefab) as GameObject;
		stunnedEffect.transform.parent = stunnedPlayer.zombie.transform;
		stunnedEffect.transform.localPosition = Vector3.zero;
		
		// Brain also checks this flag, so brains that reach a stunned zombie's mouth can still be
		// eaten.
		stunnedPlayer.zombie.isChomping = true;

		stunnedPlayer.zombie.originalColor = stunnedPlayer.zombie.GetColor();
		stunnedPlayer.zombie.SetColor(stunnedColor);


		stunnedPlayer.zombie.Animation(Zombie.AnimClipType.stunned).Play();
	}
	
	private void UnstunZombie()
	{
		// The checks make the method do nothing when no zombie was stunned, when the zombie is
		// gone, or after a first successful call.
		if(stunnedPlayer != null && stunnedPlayer.zombie != null)
		{
			Debug.Log("-UnstunningZombie");
			stunnedPlayer.zombie.SetColor(stunnedPlayer.zombie.originalColor);
			stunnedPlayer.zombie.isChomping = false;
			stunnedPlayer.zombie.Animation(Zombie.AnimClipType.idle).Play();
		
			Destroy(stunnedEffect);
			
			spawner.powerupInPlay = false;
			
			stunnedPlayer = null;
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
				UnstunZombie();
				spawner.Remove(this.gameObject);
			}
		}
	}
}

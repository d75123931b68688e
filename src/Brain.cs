/*
 * A brain that a chomping zombie eats. When it touches a zombie's Mouth trigger while that zombie
 * is chomping, it credits the player with its type and Points, lowers the spawner's active count
 * and queues itself for removal. Leaving a Respawn trigger moves it to that trigger's position,
 * and collisions sometimes play a sound.
 */
using UnityEngine;
using System;
using CyraRix;

public class Brain : Mover 
{
	public BrainSpawner spawner;
	public GameObject splat;
	public int Points = 1;
	public AudioClip[] brainCollideSounds;
	public float collisionSoundChance = 0.25f;
	public enum BrainType {normal, super, mega};
	public BrainType brainType;
		
	public Brain()
	{
	}
	
	private void Awake()
	{
		rotVelocity = 0;
	}
	
	private void OnTriggerEnter2D(Collider2D other) 
	{
		if(other.tag == "Mouth")
		{
			Zombie zombie = other.GetComponentInParent<Zombie>();
			if(zombie && zombie.isChomping)
			{
				zombie.player.BrainEaten(brainType, Points);
				// The count must drop here because the spawner only spawns while activeBrains is
				// below maxActiveBrains.
				spawner.activeBrains--;
				spawner.Remove(gameObject);
			}
		}
	}
	
	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "Respawn")
		{
			transform.position = other.transform.position;
		}
	}
	
	protected override void OnCollisionEnter2D(Collision2D coll)
	{
		base.OnCollisionEnter2D(coll);
		
		// With the default 0.25, about one collision in four plays a sound.
		if(UnityEngine.Random.value < collisionSoundChance)
		{
			Globals.audioManager.PlaySFX(brainCollideSounds);
		}
	}
			
}

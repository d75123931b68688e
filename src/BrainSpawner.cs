/*
 * Spawns brains and occasional powerups as children of this object and drives their movement each
 * update. DoUpdate runs in a fixed order: first it destroys movers queued by Remove, then spawns
 * at most one brain and possibly one powerup, then updates every active mover. Only after that
 * does it append the movers spawned this call, so new ones first move on the next call.
 * ClearBrains, which InitForRound calls, creates the three lists and so must run before DoUpdate.
 * powerupInPlay allows one powerup at a time, and the powerup classes clear it when their effect
 * ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using CyraRix;

public class BrainSpawner : MonoBehaviour {
	
	/// <summary>
	/// Incremented by SpawnBrain and decremented by Brain when eaten; spawning pauses while it
	/// equals maxActiveBrains.
	/// </summary>
	public int activeBrains;
    public int maxActiveBrains = 10;
	
	public int brainsLeftToSpawn = 100;
	public bool spawnBrains;
    public int totalBrainsToSpawn;
    public GameObject brainPrefab;
	public GameObject superBrainPrefab;
	public GameObject megaBrainPrefab;
	public float chanceToSpawnPowerup = 0.01f;
	public GameObject[] powerups;
	public List<GameObject> activeMovers;
	/// <summary>
	/// Removals and additions are queued instead of applied at once, so activeMovers is never
	/// changed while DoUpdate iterates it.
	/// </summary>
	private List<GameObject> moversToRemove;
	private List<GameObject> moversToAdd;
	public bool powerupInPlay;

	public AudioClip powerupSpawnSound;

	public void InitForRound(int brainsToSpawn_)
	{
		ClearBrains();
		totalBrainsToSpawn = brainsToSpawn_;
		brainsLeftToSpawn = totalBrainsToSpawn;
	}
	
	/// <summary>
	/// The object is deactivated at once, so it stops interacting, but it is only destroyed at the
	/// start of the next DoUpdate.
	/// </summary>
	public void Remove(GameObject go)
	{
		moversToRemove.Add(go);
		go.SetActive(false);
	}

	
	
	public void DoUpdate (float deltaTime) 
	{
		moversToRemove.ForEach(obj=>{
			activeMovers.Remove(obj);
			Destroy(obj);
		});
		moversToRemove.Clear();
		
		if(spawnBrains)
	    {
			// At most one brain spawns per call, so up to maxActiveBrains missing brains refill
			// one per update.
			if( brainsLeftToSpawn > 0  && activeBrains < maxActiveBrains)
	        {
				SpawnBrain(transform.position);
	            brainsLeftToSpawn--;
	        }
			
			// The roll happens once per update, so with 0.01 a powerup appears on average after
			// about 100 updates with none in play.
			bool shouldSpawnPowerup = (!powerupInPlay && 
					UnityEngine.Random.value < chanceToSpawnPowerup);
			if(shouldSpawnPowerup)
			{
				SpawnPowerup(transform.position);
			}
	    }
		
		activeMovers.ForEach(obj=>{
			Mover m = obj.GetComponent<Mover>();
			m.DoUpdate(deltaTime);
		});
		activeMovers.AddRange(moversToAdd);
		moversToAdd.Clear();
		
	}
	
	public GameObject SpawnBrain(Vector3 spawnLocation)
	{
		GameObject prefab = brainPrefab;
		
		// oddsScale falls from 1 toward 0 as the round's brains run out. With 100 total and 25
		// left it is 0.25, so r exceeds it 75% of the time. Of those draws, 10% give a mega brain,
		// 30% a super brain and the rest a normal one.
		float oddsScale = brainsLeftToSpawn / (float) totalBrainsToSpawn;
		float r = UnityEngine.Random.value;
		if(r > oddsScale)
		{
			float brainSpawn = UnityEngine.Random.value;
			if(brainSpawn<0.1f)
			{
				prefab = megaBrainPrefab;
			}
			else if(brainSpawn<0.4f)
			{
				prefab = superBrainPrefab;
			}
		}
		
		GameObject go = Instantiate(prefab) as GameObject;
		go.name = string.Format("Brain {0}", Time.fixedTime);
		Brain b = go.GetComponent<Brain>();
		b.spawner = this;
		
		activeBrains++;
		
		go.transform.parent = transform;
		go.transform.position = spawnLocation;
		
		// Starting at zero scale and tweening to full size over 0.1 seconds makes the object pop
		// in.
		go.transform.localScale = Vector3.zero;
        HOTween.To(go.transform, 0.1f, "localScale", Vector3.one, false, EaseType.EaseOutExpo, 0f);
	
		
		
		moversToAdd.Add(go);
		
		return go;
	}
	
	private void DestroyObjects(IList<GameObject> golist)
	{
		// Removes and destroys from the end until the list is empty.
		while(golist.Count > 0)
		{
			GameObject go = golist[golist.Count-1];
			golist.RemoveAt(golist.Count-1);
			Destroy(go);
		}
	}
	
	public void ClearBrains()
	{
		// Replacing the lists also discards any queued removals and additions.
		activeMovers = new List<GameObject>(20);
		moversToRemove = new List<GameObject>(20);
		moversToAdd = new List<GameObject>(20);
		
		powerupInPlay = false;
		
		activeBrains =0;
		
		// Every Mover under the spawner is destroyed, both brains and power-ups, inactive ones too.
		Mover[] movers = GetComponentsInChildren<Mover>(true);
		foreach(Mover go in movers)
		{
			Destroy(go.gameObject);
		}
	}
	
	public GameObject SpawnPowerup(Vector3 spawnLocation)
	{
		GameObject go = null;
		// Returns null when no powerup prefabs are set or a powerup is already in play.
		if(powerups.Length > 0 && !powerupInPlay)
		{
			powerupInPlay = true;
			int index = UnityEngine.Random.Range(0, powerups.Length);
			GameObject powerupPrefab = powerups[index];
			go = Instantiate(powerupPrefab) as GameObject;
			go.name = string.Format("Powerup {0}-{1}", powerupPrefab.GetType().ToString(), Time.fixedTime);
			Powerup p = go.GetComponent<Powerup>();
			p.spawner = this;

			go.transform.parent = transform;
			go.transform.position = spawnLocation;	
			
			go.transform.localScale = Vector3.zero;
	        HOTween.To(go.transform, 0.1f, "localScale", Vector3.one, false, EaseType.EaseOutExpo, 0f);
	
		
		
			Globals.audioManager.PlaySFX(powerupSpawnSound);
			
			moversToAdd.Add(go);
		}
		return go;
	}
}

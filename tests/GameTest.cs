using System;
using System.IO;
using UnityEngine;
using CyraRix;
using HHZ;
using Xunit;

// The engine's state is static, so tests run one at a time, each from a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does (fresh PlayerPrefs, a fixed seed) and drives it with the
/// example's commands.
/// </summary>
public abstract class GameTest
{
	protected StringWriter log;

	protected GameTest()
	{
		Start(null);
	}

	protected void Start(string prefsFile)
	{
		Console.SetOut(log = new StringWriter());
		Engine.Clear(prefsFile);
		UnityEngine.Random.seed = 1;
		Scene.Build();
		Program.Wait(1);
	}

	protected static string Do(string command)
	{
		return Program.Run(command);
	}

	protected static BaseGameState Current { get { return Globals.stateManager.currentState; } }

	protected static Player Seat(int seat)
	{
		return HHZGameManager.instance.players[seat - 1];
	}

	protected static BrainSpawner Spawner { get { return HHZGameManager.instance.spawner; } }

	/// <summary>
	/// The text of that name on the current screen, or null where none shows.
	/// </summary>
	protected static tk2dTextMesh Mesh(string name)
	{
		return Array.Find(Globals.screenManager.CurrentScreen.GetComponentsInChildren<tk2dTextMesh>(), t => t.name == name);
	}

	protected static string Text(string name)
	{
		return Mesh(name) == null ? null : Mesh(name).text;
	}

	protected static void WaitFor<T>(float seconds = 300)
	{
		for (float t = 0; t < seconds && !(Current is T); t += 0.5f)
			Program.Wait(0.5f);
		Assert.IsType<T>(Current);
	}

	/// <summary>
	/// Picks the mode and runs the player selection's commands, then plays.
	/// </summary>
	protected static void StartRound(params string[] commands)
	{
		foreach (string command in commands)
			Do(command);
		Do("PlayGame");
		if (Current is InstructionsState)
			Do("Continue");
		WaitFor<PlayGameState>();
	}

	/// <summary>
	/// Ends the round at once with these brains eaten by seats 1 to 4.
	/// </summary>
	protected static void EndRound(params int[] brains)
	{
		foreach (Mover m in Spawner.GetComponentsInChildren<Mover>())
			m.gameObject.SetActive(false);
		Spawner.activeBrains = Spawner.brainsLeftToSpawn = 0;
		for (int i = 0; i < brains.Length; ++i)
			Seat(i + 1).roundStats[GameMode.Stat.BRAINS_EATEN] = brains[i];
		WaitFor<RoundOverState>();
	}

	/// <summary>
	/// Puts the power-up prefab at that index on seat 2's side, still, for the CPU to chomp.
	/// </summary>
	protected static GameObject PlacePowerup(int index)
	{
		Spawner.chanceToSpawnPowerup = 0;
		Spawner.powerups = new[] { Spawner.powerups[index] };
		GameObject go = Spawner.SpawnPowerup(new Vector3(4.5f, 0, 0));
		go.GetComponent<Powerup>().magnitude = 0;
		for (int i = 0; i < 60 && go.GetComponent<Collider2D>().enabled; ++i)
			Program.Wait(0.1f);
		return go;
	}

	protected static bool Reported(HHZSocialManager.AchievementId id)
	{
		return UnityEngine.SocialPlatforms.Local.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_" + id);
	}
}

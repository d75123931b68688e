/*
 * Drives the player selection screen and live rounds through commands and timed waits, then checks
 * seats, spawner counters, colours and screen texts. StartRound opens a mode and waits until play
 * begins. PlacePowerup puts one power-up on seat 2's side and waits for that seat's CPU to eat it.
 * Timed effects are checked again after a 5.5-second wait, by which time they have worn off.
 */
using System;
using UnityEngine;
using CyraRix;
using HHZ;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void PlayerSelectionLabelsTogglesAndCountsRounds()
	{
		Do("QuickPlayGame");
		// By default seat 1 is the signed-in local player and seat 2 is a CPU. Quick play has no
		// round counter, so that text is null.
		Assert.Equal("LOCAL ZOMBIE", Text("TogglePlayer 1"));
		Assert.Equal("CPU 2", Text("TogglePlayer 2"));
		Assert.Null(Text("roundCounter"));
		Do("TogglePlayer 2");
		Assert.Equal("PLAYER 2", Text("TogglePlayer 2"));
		Assert.Equal(Player.ControllerType.Player, Seat(2).controlledBy);
		// Seat 1 toggles from LOCAL ZOMBIE to CPU 1 and back, so two toggles restore the starting
		// label.
		Do("TogglePlayer 1");
		Assert.Equal("CPU 1", Text("TogglePlayer 1"));
		Do("TogglePlayer 1");
		Assert.Equal("LOCAL ZOMBIE", Text("TogglePlayer 1"));
		Do("OpenMenu");
		Assert.IsType<MainMenuState>(Current);

		Do("ClassicGame");
		// Classic starts at 5 rounds. Two increases give 3 and one decrease gives 7, so the count
		// goes up from 5 to 7, then wraps to 3, and going down from 3 wraps back to 7.
		Assert.Equal("ROUNDS: 5", Text("roundCounter"));
		Do("IncreaseRoundCount");
		Do("IncreaseRoundCount");
		Assert.Equal("ROUNDS: 3", Text("roundCounter"));
		Do("DecreaseRoundCount");
		Assert.Equal("ROUNDS: 7", Text("roundCounter"));
		// The label and the game mode's roundsInGame must agree after the changes.
		Assert.Equal(7, HHZGameManager.instance.gameMode.roundsInGame);
	}

	[Fact]
	public void OnlyTheFirstPlainSeatTakesTheSignedInAccount()
	{
		// Both seats are set to player control before the screen opens, and only the first gets
		// the signed-in account's name.
		Seat(1).controlledBy = Seat(2).controlledBy = Player.ControllerType.Player;
		Do("QuickPlayGame");
		Assert.Equal("LOCAL ZOMBIE", Text("TogglePlayer 1"));
		Assert.Equal("PLAYER 2", Text("TogglePlayer 2"));
	}

	[Fact]
	public void InstructionsShowBeforeTheFirstGameOnly()
	{
		Do("QuickPlayGame");
		Do("PlayGame");
		Assert.IsType<InstructionsState>(Current);
		Assert.Equal("TAP HERE TO CHOMP", Text("hint 1"));
		Do("Continue");
		Assert.IsType<GetReadyState>(Current);
		Assert.Equal("GET READY!", Text("getReady"));
		WaitFor<PlayGameState>();
		// Pausing and quitting leaves the round, so the second PlayGame in the same run skips the
		// instructions and goes straight to GET READY.
		Do("OnPause");
		Do("OnQuitGame");

		Do("QuickPlayGame");
		Do("PlayGame");
		Assert.IsType<GetReadyState>(Current);
	}

	[Fact]
	public void ARoundIsPlayedToTheRoundOverScreen()
	{
		StartRound("QuickPlayGame");
		Assert.Null(Text("roundCounter"));
		// With CPUs playing, the round ends by itself. Adding up normal, super and mega brains
		// over seats 1 to 4 gives the round's 100 brains, the same total checked after a restart
		// below.
		WaitFor<RoundOverState>();
		int eaten = 0;
		for (int seat = 1; seat <= 4; ++seat)
			eaten += Seat(seat).roundStats[GameMode.Stat.NORMAL_BRAINS_EATEN] + Seat(seat).roundStats[GameMode.Stat.SUPER_BRAINS_EATEN] + Seat(seat).roundStats[GameMode.Stat.MEGA_BRAINS_EATEN];
		Assert.Equal(100, eaten);
		Assert.Empty(Spawner.GetComponentsInChildren<Brain>());
		Assert.Equal("GAME OVER", Text("roundOver"));
	}

	[Fact]
	public void ABrainInAChompingMouthScoresTimesTheMultiplier()
	{
		StartRound("QuickPlayGame");
		// Spawning stops and every mover is deactivated, with activeBrains reset to match, so the
		// only brain in play is the one placed next.
		Spawner.spawnBrains = false;
		foreach (Mover m in Spawner.GetComponentsInChildren<Mover>())
			m.gameObject.SetActive(false);
		Spawner.activeBrains = 0;
		Seat(1).scoreMultiplier = 2;
		// The brain is placed at (0, -4, 0) with no movement, so it stays where "chomp 1" should
		// catch it.
		Brain brain = Spawner.SpawnBrain(new Vector3(0, -4, 0)).GetComponent<Brain>();
		brain.magnitude = 0;
		Do("chomp 1");
		Assert.False(brain.gameObject.activeSelf);
		// With a multiplier of 2, a brain worth 3 points would add 6 to BRAINS_EATEN and to the
		// "score 1" text.
		Assert.Equal(brain.Points * 2, Seat(1).roundStats[GameMode.Stat.BRAINS_EATEN]);
		// The per-type count is found by offsetting NORMAL_BRAINS_EATEN by the brain type's
		// number, so this test relies on the stats listing normal, super and mega brains in the
		// same order as the brain types.
		Assert.Equal(1, Seat(1).roundStats[GameMode.Stat.NORMAL_BRAINS_EATEN + (int)brain.brainType]);
		Assert.Equal(string.Format("BRAINS: {0}", brain.Points * 2), Text("score 1"));
		Assert.Equal(string.Format("BRAINS LEFT: {0}", Spawner.brainsLeftToSpawn), Text("brainsLeft"));
		// Only the seat in the lead shows its marker.
		Assert.True(Seat(1).zombie.leadMarker.activeSelf);
		Assert.False(Seat(2).zombie.leadMarker.activeSelf);
	}

	[Fact]
	public void BrainChargeSpeedsUpAndTintsItsZombieUntilItWearsOff()
	{
		StartRound("QuickPlayGame");
		// Index 0 is brain charge, which tints seat 2 orange (1, 0.5, 0) and shows its quoted name
		// in the status text.
		GameObject powerup = PlacePowerup(0);
		Assert.Equal(1, Seat(2).roundStats[GameMode.Stat.BRAIN_CHARGES_EATEN]);
		Assert.Equal(new Color(1, 0.5f, 0, 1), Seat(2).zombie.GetColor());
		Assert.Contains("\"Brain Charge!\"", Program.Status());
		Program.Wait(5.5f);
		// After 5.5 seconds the power-up object converts to false, as a destroyed Unity object
		// does, and seat 2 is back to its own green.
		Assert.False(powerup);
		Assert.Equal(Color.green, Seat(2).zombie.GetColor());
		Assert.False(Spawner.powerupInPlay);
	}

	[Fact]
	public void BrainFogTintsTheOtherZombiesWithItsTextOverEach()
	{
		StartRound("QuickPlayGame");
		PlacePowerup(1);
		Assert.Equal(1, Seat(2).roundStats[GameMode.Stat.BRAIN_FOGS_EATEN]);
		// Fog is counted as suffered by the other seats but not by the seat that ate it. Seat 4
		// turns grey (0.5, 0.5, 0.5).
		Assert.Equal(1, Seat(1).roundStats[GameMode.Stat.BRAIN_FOGS_SUFFERED]);
		Assert.Equal(0, Seat(2).roundStats[GameMode.Stat.BRAIN_FOGS_SUFFERED]);
		Assert.Equal(Color.green, Seat(2).zombie.GetColor());
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Seat(4).zombie.GetColor());
		GameObject[] texts = GameObject.FindGameObjectsWithTag("FloatingText");
		// There are three floating texts, one over each fogged seat, matched by x position within
		// 0.01.
		Assert.Equal(3, texts.Length);
		foreach (int seat in new[] { 1, 3, 4 })
			Assert.Contains(texts, t => Math.Abs(t.transform.position.x - Seat(seat).transform.position.x) < 0.01f);
		Program.Wait(5.5f);
		Assert.Equal(Color.red, Seat(1).zombie.GetColor());
		Assert.False(Spawner.powerupInPlay);
	}

	[Fact]
	public void BrainFreezeSlowsTheBrainsUntilItWearsOff()
	{
		StartRound("QuickPlayGame");
		PlacePowerup(2);
		Assert.Equal(1, Seat(2).roundStats[GameMode.Stat.BRAIN_FREEZES_EATEN]);
		// At least one brain must be both slower than its original speed and tinted blue. After
		// the wait, all brains are back to their original speed.
		Assert.Contains(Spawner.GetComponentsInChildren<Brain>(), b => b.magnitude < b.originalMagnitude && b.GetComponent<tk2dSprite>().color.Equals(Color.blue));
		Program.Wait(5.5f);
		Assert.All(Spawner.GetComponentsInChildren<Brain>(), b => Assert.Equal(b.originalMagnitude, b.magnitude));
		Assert.False(Spawner.powerupInPlay);
	}

	[Fact]
	public void BrainMeltDoublesTheScoreUntilItWearsOffEvenWithNoBrainsLeft()
	{
		StartRound("QuickPlayGame");
		PlacePowerup(3);
		Assert.Equal(1, Seat(2).roundStats[GameMode.Stat.BRAIN_MELTS_EATEN]);
		Assert.Equal(2, Seat(2).scoreMultiplier);
		Assert.Equal(Color.red, Seat(2).zombie.GetColor());
		// Every brain is removed and spawning stops, so the melt must end on its timer even with
		// no brains left in the round.
		foreach (Brain b in Spawner.GetComponentsInChildren<Brain>())
			b.gameObject.SetActive(false);
		Spawner.spawnBrains = false;
		Program.Wait(5.5f);
		Assert.Equal(1, Seat(2).scoreMultiplier);
		Assert.False(Spawner.powerupInPlay);
	}

	[Fact]
	public void AnExplosiveBrainStunsItsZombieUntilItWearsOff()
	{
		StartRound("QuickPlayGame");
		PlacePowerup(4);
		Assert.Equal(1, Seat(2).roundStats[GameMode.Stat.EXPLOSIVE_BRAINS_EATEN]);
		Assert.Equal(Color.magenta, Seat(2).zombie.GetColor());
		Assert.Contains("[sound] explosion", log.ToString());
		// One second in, the stunned zombie reports that it is chomping, yet a Chomp leaves its
		// mouth in place for 0.2 seconds. The later 4.5-second wait makes 5.7 seconds in all,
		// after which it is green again.
		Program.Wait(1);
		Assert.True(Seat(2).zombie.isChomping);
		Vector3 mouth = Seat(2).zombie.mouth.transform.localPosition;
		Seat(2).zombie.Chomp();
		Program.Wait(0.2f);
		Assert.Equal(mouth, Seat(2).zombie.mouth.transform.localPosition);
		Program.Wait(4.5f);
		Assert.Equal(Color.green, Seat(2).zombie.GetColor());
		Assert.False(Spawner.powerupInPlay);
	}

	[Fact]
	public void PauseFreezesResumeGoesOnAndQuitLeavesAFreshRoundForTheNextGame()
	{
		StartRound("QuickPlayGame");
		// Two seconds of play leave brains on the board. The "wait 3" command then runs while
		// paused, and the first brain must not move.
		Program.Wait(2);
		Do("OnPause");
		Assert.IsType<PauseGameState>(Current);
		Vector3 brain = Spawner.GetComponentsInChildren<Brain>()[0].transform.position;
		int left = Spawner.brainsLeftToSpawn;
		Do("wait 3");
		Assert.Equal(brain, Spawner.GetComponentsInChildren<Brain>()[0].transform.position);
		Do("OnResumeGame");
		Assert.IsType<PlayGameState>(Current);
		Do("wait 3");
		// After resuming, three more seconds of play must spawn brains again.
		Assert.True(Spawner.brainsLeftToSpawn < left);

		Do("OnPause");
		Do("OnQuitGame");
		Assert.IsType<MainMenuState>(Current);
		Assert.False(HHZGameManager.instance.gameBoard.activeSelf);
		// Quitting from pause must leave the time scale at 1. A scale of 0 left behind would
		// freeze deltaTime in the next round.
		Assert.Equal(1, Time.timeScale);
		StartRound("QuickPlayGame");
		// The next quick play starts with a full budget of 100 brains, counted as those still to
		// spawn plus those active.
		Assert.Equal(100, Spawner.brainsLeftToSpawn + Spawner.activeBrains);
	}
}

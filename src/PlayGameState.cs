/*
 * Runs one round. Each frame it updates the game and the spawner, shows how many brains remain and
 * ends the round once none are left to spawn and none are active. OnPause sets statePaused before
 * leaving. That flag makes Exit keep the brains and makes the next Enter skip spawner setup, so
 * resuming continues the same round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HHZ;

public class PlayGameState : CyraRix.BaseGameState {
	public PlayGameScreen playGameScreen;
    private BrainSpawner spawner;
	public bool statePaused;

	public override void Enter(object val) {
		if (!statePaused) {
            spawner = HHZGameManager.instance.gameBoard.GetComponentInChildren<BrainSpawner>();
		    spawner.InitForRound (HHZGameManager.instance.gameMode.brainsPerRound);
		    spawner.spawnBrains = true;
		} else {
			statePaused = false;
		}
	}

    public override void UpdateState(float deltaTime)
    {
		HHZGameManager.instance.DoUpdate(deltaTime);
        spawner.DoUpdate(deltaTime);

        playGameScreen.brainsLeftText.text = string.Format("BRAINS LEFT: {0}", spawner.brainsLeftToSpawn + spawner.activeBrains);

        if (spawner.brainsLeftToSpawn == 0 && spawner.activeBrains == 0) {
            CyraRix.Globals.stateManager.TransitionToState(typeof(RoundOverState), null);
        }

		// Require a non-zero result for anyone to be "in the lead"
		IList<Player> sorted = HHZGameManager.instance.gameMode.PlayersSortedByBrainsEaten();
		int maxValue = sorted[0].roundStats[GameMode.Stat.BRAINS_EATEN];
		// For example, brains eaten of 5, 5, 2 and 0 give a max of 5 and two leaders; if all are
		// zero the max becomes int.MaxValue, so nobody leads.
		if (maxValue == 0) {
			maxValue = int.MaxValue;
		}
		// Check for ties
		foreach (Player player in sorted) {
			player.zombie.InTheLead = (player.roundStats[GameMode.Stat.BRAINS_EATEN] >= maxValue);
		}
    }
	
	public override void Exit() {
		if (!statePaused) {
			spawner.spawnBrains = false;
			spawner.ClearBrains();
		}
	}

	public void OnPause() {
		statePaused = true;
		CyraRix.Globals.stateManager.TransitionToState(typeof(PauseGameState), null);
	}
}

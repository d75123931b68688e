using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Round-over state. It awards achievements, gathers the winners, and offers Continue or Replay.
/// Non-classic modes end the game here.
/// </summary>
public class RoundOverState : CyraRix.BaseGameState {
	public RoundOverScreen roundOverScreen;
	
	public override void Enter(object val) {
		CyraRix.Globals.screenManager.TransitionToScreen(roundOverScreen);
        // Replay is offered only outside classic games; classic games move through rounds with
        // Continue.
        roundOverScreen.replayButton.SetActive(HHZGameManager.instance.gameMode.gameType != GameMode.GameType.Classic);
		// The interstitial is prepared on entry so it can load before Continue or Replay shows it.
		CyraRix.Globals.adManager.PrepInterstitialAd();
 
		for (int i = 0; i < HHZGameManager.NUM_PLAYERS; ++i) {
			HHZ.Player player = HHZGameManager.instance.players[i];
			player.Reset();
		}

		// Before moving to the next round, get the players that won and store their win count
		IList<HHZ.Player> winners = HHZGameManager.instance.gameMode.ProcessEndOfRound();

		// Checked once the round's winners carry their ROUND_WINNER flag.
		HHZSocialManager.instance.AwardAchievementsForRound();

		// Classic games only end when the round count comes to an end, so adjust the menu accordingly
		if (HHZGameManager.instance.gameMode.gameType == GameMode.GameType.Classic) {
			HandleMultiRoundGame(winners);
		} else {
			HandleSingleRoundGame(winners);
		}
	}
	
	public override void UpdateState(float deltaTime) {

	}
	
	public override void Exit()
	{
		// Global achievements are checked on every exit, whether the game continues, replays or
		// ends.
		HHZSocialManager.instance.AwardAchievementsGlobal();
	}

	private void HandleMultiRoundGame(IList<HHZ.Player> winners) {
		roundOverScreen.roundOverMesh.text = "ROUND OVER";
		roundOverScreen.SetWinners(winners);
	}

	private void HandleSingleRoundGame(IList<HHZ.Player> winners) {
		HHZ.Player p = HHZ.Player.GetLocalPlayer();
		// A game counts as solo only when every other seat is CPU and one seat is tied to the
		// signed-in account, for example three CPUs when NUM_PLAYERS is 4.
		if (HHZ.Player.GetNumCPUPlayers() == (HHZGameManager.NUM_PLAYERS-1)
		    && p != null && winners.Contains(p)) {
			// Winning a solo-game, p == Player 1
                if (HHZGameManager.instance.gameMode.gameType == GameMode.GameType.QuickPlay)
                {
					int count = PlayerData.GetInt(PlayerData.Keys.TOTAL_SOLO_QUICKPLAYS_WON, 0);
					++count;
					PlayerData.SetInt(PlayerData.Keys.TOTAL_SOLO_QUICKPLAYS_WON, count);
                } else if (HHZGameManager.instance.gameMode.gameType == GameMode.GameType.ZombieApocalypse) {
                    int count = PlayerData.GetInt(PlayerData.Keys.TOTAL_SOLO_ZOMBIEAPOCALYPSES_WON, 0);
                    ++count;
                    PlayerData.SetInt(PlayerData.Keys.TOTAL_SOLO_ZOMBIEAPOCALYPSES_WON, count);
                }
		}
		
		roundOverScreen.roundOverMesh.text = "GAME OVER";
		roundOverScreen.SetWinners(winners);
	}

	public void Continue() {
		if (HHZGameManager.instance.gameMode.gameType == GameMode.GameType.Classic) {
			Debug.Log(string.Format("Classic: Move to next round: {0}/{1}", HHZGameManager.instance.gameMode.currentRound, HHZGameManager.instance.gameMode.roundsInGame));

			// Check to see if we're done with the game
			if (HHZGameManager.instance.gameMode.currentRound == HHZGameManager.instance.gameMode.roundsInGame) {
				CyraRix.Globals.stateManager.TransitionToState(typeof(GameOverState), null);
			} else {
				CyraRix.Globals.stateManager.TransitionToState(typeof(GetReadyState), null);
			}
		} else {
			Debug.Log("NON-Classic: End of Game");
			// Non-classic games show an interstitial first, and the menu returns only through its
			// callback.
			CyraRix.Globals.adManager.ShowInterstitialAd(doneWithAdDisplay);
		}
	}

	public void doneWithAdDisplay() {
        // The board is hidden only on the way to the menu; Replay leaves it showing.
        HHZGameManager.instance.gameBoard.SetActive(false);
		CyraRix.Globals.stateManager.TransitionToState (typeof (MainMenuState), null);
	}

	public void Replay() {
		// Don't change the game mode, just replay the current game mode
		Debug.Log("REPLAY current game mode");
		CyraRix.Globals.adManager.ShowInterstitialAd(doneWithAdDisplayThenReplay);
	}

	public void doneWithAdDisplayThenReplay() {
		CyraRix.Globals.stateManager.TransitionToState(typeof(GetReadyState), null);
	}
}

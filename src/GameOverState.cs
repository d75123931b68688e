using System.Collections.Generic;

/// <summary>
/// The end of a classic game. It ranks the players by rounds won, then brains eaten, awards the
/// game's achievements, and Continue returns to the menu after the interstitial.
/// </summary>
public class GameOverState : CyraRix.BaseGameState {
	public GameOverScreen gameOverScreen;

	public override void Enter(object val) {
		CyraRix.Globals.screenManager.TransitionToScreen(gameOverScreen);
		CyraRix.Globals.adManager.PrepInterstitialAd();

		IList<HHZ.Player> rankings = HHZGameManager.instance.gameMode.ProcessEndOfGame();
		for (int i = 0; i < HHZGameManager.NUM_PLAYERS; ++i) {
			gameOverScreen.rankingLines[i].SetPlayer(rankings[i], i + 1);
		}

		HHZSocialManager.instance.AwardAchievementsForGame();

		// A solo game is the signed-in player against CPUs only; it counts when that player ranks first.
		HHZ.Player p = HHZ.Player.GetLocalPlayer();
		if (HHZ.Player.GetNumCPUPlayers() == (HHZGameManager.NUM_PLAYERS - 1) && p == rankings[0]) {
			int count = PlayerData.GetInt(PlayerData.Keys.TOTAL_SOLO_CLASSICS_WON, 0);
			++count;
			PlayerData.SetInt(PlayerData.Keys.TOTAL_SOLO_CLASSICS_WON, count);
		}
	}

	public override void UpdateState(float deltaTime) {

	}

	public override void Exit() {
		HHZSocialManager.instance.AwardAchievementsGlobal();
	}

	public void Continue() {
		CyraRix.Globals.adManager.ShowInterstitialAd(doneWithAdDisplay);
	}

	public void doneWithAdDisplay() {
		HHZGameManager.instance.gameBoard.SetActive(false);
		CyraRix.Globals.stateManager.TransitionToState(typeof(MainMenuState), null);
	}
}

/*
 * Runs the main menu. Entering hides the game board, shows the black backdrop, the title screen
 * and an ad, starts the menu music and registers an authentication callback. Each game-start
 * button first sets up a mode on the shared game manager and logs an analytics event. It then
 * calls LaunchGame, which removes the backdrop, stops the music and moves to player selection. The
 * other buttons either switch screens inside this state or move to other states.
 */
using UnityEngine;

public class MainMenuState : CyraRix.BaseGameState {
	public TitleScreen mainMenuScreen;
	public CreditsScreen creditsScreen;
	public AudioClip menuMusic;
    public GameObject blackBackground;
	
	public override void Enter(object val) {
        HHZGameManager.instance.gameBoard.SetActive(false);

		blackBackground.SetActive(true);
		CyraRix.Globals.screenManager.TransitionToScreen(mainMenuScreen);
		CyraRix.Globals.adManager.ShowAd();

		// The clip is compared so that re-entering the menu while the menu track is already loaded
		// does not restart it.
		if (CyraRix.Globals.audioManager.MusicSource.clip != menuMusic) {
			CyraRix.Globals.audioManager.StartMusic(menuMusic);
		}

		// Plain assignment replaces any earlier handler rather than adding another.
		CyraRix.Globals.social.OnAuthenticated = OnAuthenticated;
		Debug.Log("MainMenuState.Enter() - IsAuthenticated == " + CyraRix.Globals.social.IsAuthenticated);
        PlayerData.DebugListValues();
	}
	
	public override void UpdateState(float deltaTime) {

	}
	
	public override void Exit() {

	}

	public void OnAuthenticated() {
		Debug.Log("MainMenuState.Enter() - IsAuthenticated == " + CyraRix.Globals.social.IsAuthenticated);
	}

	public void OpenMenu() {
		CyraRix.Globals.screenManager.TransitionToScreen(mainMenuScreen);
	}

	public void QuickPlayGame() {
		// The mode must be set before LaunchGame, because player selection reads its game type and
		// round count when it is entered.
		HHZGameManager.instance.InitForQuickPlay();
		CyraRix.Globals.analytics.logEvent("mainmenu.start_game.quick_play");
		LaunchGame();
	}

	public void ClassicGame() {
		HHZGameManager.instance.InitForClassic();
		CyraRix.Globals.analytics.logEvent("mainmenu.start_game.classic");
		LaunchGame();
	}

	public void ZombieApocalypsesGame() {
		HHZGameManager.instance.InitForZombieApolcalypse();
		CyraRix.Globals.analytics.logEvent("mainmenu.start_game.zombie_apocalypse");
		LaunchGame();
	}

	private void LaunchGame() {
		blackBackground.SetActive(false);

		CyraRix.Globals.audioManager.StopMusic();
		CyraRix.Globals.stateManager.TransitionToState(typeof(PlayerSelectionState), null);
	}

	/// <summary>
	/// Credits is a screen inside this state, so no state Exit or Enter runs; OpenMenu switches
	/// back the same way.
	/// </summary>
	public void OpenCredits() {
		CyraRix.Globals.screenManager.TransitionToScreen(creditsScreen);
		CyraRix.Globals.analytics.logEvent("mainmenu.open_credits");
	}

	public void OpenStore() {
		CyraRix.Globals.analytics.logEvent("mainmenu.open_store");
		CyraRix.Globals.stateManager.TransitionToState(typeof(StoreState), null);
	}
	
	public void OpenLeaderboards() {
		CyraRix.Globals.analytics.logEvent("mainmenu.open_leaderboards");
		CyraRix.Globals.social.ShowLeaderboards();
	}

	public void OpenAcheivements() {
		CyraRix.Globals.analytics.logEvent("mainmenu.open_acheivements");
		CyraRix.Globals.social.ShowAcheivements();
	}

	public void OpenOptions() {
		CyraRix.Globals.analytics.logEvent("mainmenu.open_options");
		CyraRix.Globals.stateManager.TransitionToState(typeof(OptionsState), null);
	}

	private string moreGamesURL = "http://play.google.com/store/apps/developer?id=Example+Game+Studio";
	
	public void OpenMoreGames() {
		CyraRix.Globals.analytics.logEvent("mainmenu.credits.open_more_games");
		Application.OpenURL(moreGamesURL);
	}
}

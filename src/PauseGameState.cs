using UnityEngine;
using HHZ;

public class PauseGameState : CyraRix.BaseGameState {
	public PauseGameScreen screen;
	public PlayGameScreen playGameScreen;
	
	public override void Enter(object val) {
		CyraRix.Globals.screenManager.TransitionToScreen(screen);
        // A time scale of zero stops scaled time, which freezes the round while paused.
        Time.timeScale = 0.0f;
	}
	
	public override void UpdateState(float deltaTime) {

	}
	
	/// <summary>
	/// Exit restores normal time however the pause ends, including quitting to the menu.
	/// </summary>
	public override void Exit() {
        CyraRix.Globals.screenManager.TransitionToScreen(playGameScreen);
        Time.timeScale = 1.0f;
	}

	public void OnResumeGame () {
		CyraRix.Globals.stateManager.TransitionToState(typeof(PlayGameState), null);
	}

	/// <summary>
	/// Brains, players and PlayGameState's paused flag are cleared here because PlayGameState's Exit
	/// skips that cleanup when it leaves for a pause.
	/// </summary>
	public void OnQuitGame() {
        ((PlayGameState)CyraRix.Globals.stateManager.GetState(typeof(PlayGameState))).statePaused = false;
        HHZGameManager.instance.spawner.ClearBrains();
        HHZGameManager.instance.gameBoard.SetActive(false);

		for (int i = 0; i < HHZGameManager.NUM_PLAYERS; ++i) {
			HHZGameManager.instance.players[i].Reset();
		}

		CyraRix.Globals.stateManager.TransitionToState(typeof(MainMenuState), null);
	}
}

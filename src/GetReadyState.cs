/// <summary>
/// Starts each round: the play screen shows its get-ready text for getReadyTime seconds, then the
/// round is played.
/// </summary>
public class GetReadyState : CyraRix.BaseGameState {
	public PlayGameScreen playGameScreen;
	public float getReadyTime = 2.0f;
	private float timer;

	public override void Enter(object val) {
		// The round number is counted before the play screen shows it.
		HHZGameManager.instance.gameMode.InitRound();
		CyraRix.Globals.screenManager.TransitionToScreen(playGameScreen);
		playGameScreen.getReadyText.SetActive(true);
		timer = getReadyTime;
	}

	public override void UpdateState(float deltaTime) {
		timer -= deltaTime;
		if (timer <= 0) {
			CyraRix.Globals.stateManager.TransitionToState(typeof(PlayGameState), null);
		}
	}

	public override void Exit() {
		playGameScreen.getReadyText.SetActive(false);
	}
}

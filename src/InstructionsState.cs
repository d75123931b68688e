/// <summary>
/// Shows the blinking chomp hints before the first game; Continue goes on to the round.
/// </summary>
public class InstructionsState : CyraRix.BaseGameState {
	public InstructionsScreen instructionsScreen;

	public override void Enter(object val) {
		CyraRix.Globals.screenManager.TransitionToScreen(instructionsScreen);
	}

	public override void UpdateState(float deltaTime) {

	}

	public override void Exit() {

	}

	public void Continue() {
		CyraRix.Globals.stateManager.TransitionToState(typeof(GetReadyState), null);
	}
}

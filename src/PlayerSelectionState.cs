using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Player selection. It labels and colours each zombie's controller, offers a round count in
/// classic games, and starts play.
/// </summary>
public class PlayerSelectionState : CyraRix.BaseGameState {
	public PlayerSelectionScreen screen;
	public AudioClip gameMusic;
    public AudioClip togglePlayerSound;

	public Color playerColor = Color.blue;
	public Color cpuColor = Color.green;
	public Color localPlayerColor = Color.cyan;

	/// <summary>
	/// Round counts step by 2 and wrap, so with 3 and 7 they cycle 3, 5, 7. Counts stay odd only if
	/// both bounds and the starting count are odd.
	/// </summary>
	public int maxRoundsInClassicGame = 7;
	public int minRoundsInClassicGame = 3;
	
	public override void Enter(object val) {
		CyraRix.Globals.adManager.HideAd();
		CyraRix.Globals.audioManager.StartMusic(gameMusic);
		HHZGameManager.instance.gameBoard.SetActive(true);

		CyraRix.Globals.screenManager.TransitionToScreen(screen);
		
		// When signed out, any seat tied to the account falls back to a plain player. When signed
		// in with no such seat, the first plain player seat becomes the account seat.
		if (!CyraRix.Globals.social.IsAuthenticated) {
			// Give player the default controller
			for (int i = 0; i < HHZGameManager.NUM_PLAYERS; ++i) {
				HHZ.Player p = HHZGameManager.instance.players[i];
				if (p.controlledBy == HHZ.Player.ControllerType.LocalPlayer) {
					p.controlledBy = HHZ.Player.ControllerType.Player;
				}
			}
		} else if (HHZ.Player.GetLocalPlayer() == null) {
			for (int i = 0; i < HHZGameManager.NUM_PLAYERS; ++i) {
				HHZ.Player p = HHZGameManager.instance.players[i];
				if (p.controlledBy == HHZ.Player.ControllerType.Player) {
					p.controlledBy = HHZ.Player.ControllerType.LocalPlayer;
					break;
				}
			}
		}
		UpdateControllerText();

		// Classic games let people select the round count, others do not allow this
		bool showRoundSelect = (HHZGameManager.instance.gameMode.gameType == GameMode.GameType.Classic);
		screen.selectRoundsOptions.SetActive(showRoundSelect);
		screen.UpdateRounds(HHZGameManager.instance.gameMode.roundsInGame);
	}
	
	public override void UpdateState(float deltaTime) {

	}
	
	public override void Exit() {

	}
	

	public void IncreaseRoundCount() {
		int rounds = HHZGameManager.instance.gameMode.roundsInGame;
		
		// Going past the maximum wraps to the minimum, so 7 + 2 = 9 becomes 3.
		rounds += 2;
		// Adjust to not allow for an even number of games to be played
		if (rounds > maxRoundsInClassicGame) {
			rounds = minRoundsInClassicGame;
		}
		
		HHZGameManager.instance.gameMode.roundsInGame = rounds;
		
		screen.UpdateRounds(rounds);
	}
	
	public void DecreaseRoundCount() {
		int rounds = HHZGameManager.instance.gameMode.roundsInGame;

		// Going below the minimum wraps to the maximum, so 3 - 2 = 1 becomes 7.
		rounds -= 2;
		// Adjust to not allow for an even number of games to be played
		if (rounds < minRoundsInClassicGame) {
			rounds = maxRoundsInClassicGame;
		}
		
		HHZGameManager.instance.gameMode.roundsInGame = rounds;
		
		screen.UpdateRounds(rounds);
	}
	
	/// <summary>
	/// Switches seat 1 to 4 between CPU and a human player, who takes the signed-in account when no
	/// seat has it.
	/// </summary>
	public void TogglePlayer(int seat) {
		HHZ.Player p = HHZGameManager.instance.players[seat - 1];
		if (p.controlledBy != HHZ.Player.ControllerType.CPU) {
			p.controlledBy = HHZ.Player.ControllerType.CPU;
		} else if (CyraRix.Globals.social.IsAuthenticated && HHZ.Player.GetLocalPlayer() == null) {
			p.controlledBy = HHZ.Player.ControllerType.LocalPlayer;
		} else {
			p.controlledBy = HHZ.Player.ControllerType.Player;
		}
		UpdateControllerText();
	}

	public void UpdateControllerText() {
        // The toggle sound plays on every call, including the refresh when the screen opens.
        CyraRix.Globals.audioManager.PlaySFX(togglePlayerSound);
		UpdateControllerTextForPlayer(0);
		UpdateControllerTextForPlayer(1);
		UpdateControllerTextForPlayer(2);
		UpdateControllerTextForPlayer(3);
	}

	public void UpdateControllerTextForPlayer(int index) {
		HHZ.Player data = HHZGameManager.instance.players[index];
		// "UNKNOWN" in cyan stays for any controller type the switch does not cover. playerName is
		// stored on the player, so later screens show these labels.
		data.playerName = "UNKNOWN";
		
		Color color = Color.cyan;
		switch (data.controlledBy) {
		case HHZ.Player.ControllerType.Player:
			data.playerName = string.Format("PLAYER {0}", index + 1);
			color = playerColor;
			break;
		case HHZ.Player.ControllerType.CPU:
			data.playerName = string.Format("CPU {0}", index + 1);
			color = cpuColor;
			break;
		case HHZ.Player.ControllerType.LocalPlayer:
			// The signed-in platform user's name is shown.
			data.playerName = Social.localUser.userName;
			color = localPlayerColor;
			break;
		}

		screen.zombieControllerText[index].text = data.playerName;
		screen.zombieControllerText[index].color = color;
		screen.zombieControllerText[index].Commit();
	}

	public void PlayGame() {

		// The flag is set before the transition, so the instructions appear only once, even if
		// that screen is left early.
		if (!PlayerData.GetBool(PlayerData.Keys.HAS_SHOWN_CHOMP_HINTS, false)) {
			PlayerData.SetBool(PlayerData.Keys.HAS_SHOWN_CHOMP_HINTS, true);
			CyraRix.Globals.stateManager.TransitionToState(typeof (InstructionsState), null);
		} else {
			CyraRix.Globals.stateManager.TransitionToState(typeof (GetReadyState), null);
		}
	}

	public void OpenMenu() {
		CyraRix.Globals.stateManager.TransitionToState(typeof(MainMenuState), null);
	}
}

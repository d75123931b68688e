/*
 * Options state that loads the music and effect volumes into their sliders on entry and writes
 * slider changes back to the audio manager, showing each value as a percentage.
 */
using UnityEngine;

public class OptionsState : CyraRix.BaseGameState {
	public OptionsScreen screen;
    public AudioClip sfxTestSound;

	public override void Enter(object val) {
		CyraRix.Globals.screenManager.TransitionToScreen(screen);

		screen.musicSlider.Value = CyraRix.Globals.audioManager.MusicVolume;
		SetPercentage(screen.musicPercentage, screen.musicSlider.Value);

		screen.sfxSlider.Value = CyraRix.Globals.audioManager.SfxVolume;
		SetPercentage(screen.sfxPercentage, screen.sfxSlider.Value);
	}
	
	public override void UpdateState(float deltaTime) {

	}
	
	public override void Exit() {

	}

	private void SetPercentage (tk2dTextMesh mesh, float value) {
		// P0 gives a whole-number percent, so 0.75 is shown as 75 with the culture's percent sign.
		mesh.text = value.ToString("P0");
	}

	public void OnMusicSliderChange (tk2dUIScrollbar uiItem) {
		CyraRix.Globals.audioManager.MusicVolume = uiItem.Value;
		SetPercentage(screen.musicPercentage, uiItem.Value);
	}

	public void OnSFXSliderChange (tk2dUIScrollbar uiItem) {
		CyraRix.Globals.audioManager.SfxVolume = uiItem.Value;
		SetPercentage(screen.sfxPercentage, uiItem.Value);

        // The sample plays after the new volume is set, so it is heard at that level.
        CyraRix.Globals.audioManager.PlaySFX(sfxTestSound);
	}

	public void OpenMenu() {
		CyraRix.Globals.stateManager.TransitionToState(typeof(MainMenuState), null);
	}
}

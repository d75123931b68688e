/*
 * In-game score display. ShowScreen resets each player's score label to 0 and writes each name in
 * its zombie's originalColor. It also clears the brains-left text and shows the round number only
 * in Classic mode. Update refreshes each score label from BRAINS_EATEN, but only while the state
 * manager's current state is PlayGameState.
 */
using UnityEngine;
using CyraRix;

public class PlayGameScreen : BaseScreen
{
	public tk2dTextMesh[] playerScoreMesh;
	public tk2dTextMesh[] playerNameMesh;
	public tk2dTextMesh brainsLeftText;
	public GameObject getReadyText;
	public tk2dTextMesh roundCounter;
	public GameObject pauseButton;
	
	public PlayGameScreen ()
	{
	}
	
	public override void ShowScreen ()
	{ 
		base.ShowScreen();
		
		// playerScoreMesh and playerNameMesh need at least NUM_PLAYERS entries, indexed in step
		// with the game manager's players.
		for(int i=0; i<HHZGameManager.NUM_PLAYERS; ++i)
		{
			playerScoreMesh[i].text = string.Format("BRAINS: {0}", 0);
			tk2dTextMesh t = playerNameMesh[i];
			t.text = HHZGameManager.instance.players[i].playerName;
			t.color = HHZGameManager.instance.players[i].zombie.originalColor;
		}
		
		brainsLeftText.text = string.Empty;
		
		if(HHZGameManager.instance.gameMode.gameType == GameMode.GameType.Classic)
		{
			roundCounter.gameObject.SetActive(true);
			roundCounter.text = string.Format("ROUND {0}", HHZGameManager.instance.gameMode.currentRound);
		}
		else
		{
			roundCounter.gameObject.SetActive(false);
		}
	}
	
	public override void HideScreen ()
	{
		base.HideScreen();
	}
	
	private void Update()
	{
		
		if(Globals.stateManager.IsCurrentState( typeof(PlayGameState) ))
		{
			for(int i=0; i<HHZGameManager.NUM_PLAYERS; ++i)
			{
				playerScoreMesh[i].text = string.Format("BRAINS: {0}", HHZGameManager.instance.players[i].roundStats[GameMode.Stat.BRAINS_EATEN]);
			}		
		}
	}
	
}

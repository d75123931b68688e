/*
 * Round result screen. SetWinners logs the ranking. With more than one winner it shows TIE! and
 * the winners' names joined by commas; with one winner it shows that name in its zombie's colour.
 * In both cases it shows the first entry's BRAINS_EATEN count.
 */
using System.Collections.Generic;
using UnityEngine;
using CyraRix;
using HHZ;

public class RoundOverScreen : BaseScreen
{
	public tk2dTextMesh winnerLabelMesh;
	public tk2dTextMesh tieWinnersLabelMesh;
	public tk2dTextMesh winnerScoreMesh;
	public tk2dTextMesh roundOverMesh;
	public GameObject replayButton;
	
	public RoundOverScreen ()
	{
	}
	
	public override void ShowScreen ()
	{
		base.ShowScreen();
	}
	
	public override void HideScreen ()
	{
		base.HideScreen();
	}
	
	public void SetWinners(IList<Player> winners)
	{
		#region  Log winner info
		Debug.Log("ROUND RANKINGS:");
		foreach(Player p in winners)
		{
			Debug.Log(string.Format(" -- {0} - brains: {1}", p.playerName, p.roundStats[GameMode.Stat.BRAINS_EATEN]));
		}
		#endregion
		
		// winners must not be empty, because the single-winner branch and the score line both read
		// winners[0].
		if(winners.Count > 1)
		{
			// In a tie the label's colour is left unchanged; only the single-winner branch sets
			// it.
			winnerLabelMesh.text = "TIE!";
			
			string[] winNames = new string[winners.Count];
			for(int i=0; i<winners.Count; ++i)
			{
				winNames[i] = winners[i].playerName;
			}
			// The names are joined with a comma and no space, so two players appear as A,B.
			string winSection = string.Join(",", winNames);
			
			tieWinnersLabelMesh.gameObject.SetActive(true);
			tieWinnersLabelMesh.text = winSection;
		}
		else
		{
			tieWinnersLabelMesh.gameObject.SetActive(false);
			winnerLabelMesh.text = string.Format("{0} WINS!", winners[0].playerName);
			winnerLabelMesh.color = winners[0].zombie.originalColor;
		}
		
		winnerScoreMesh.text = string.Format("BRAINS EATEN: {0}", winners[0].roundStats[GameMode.Stat.BRAINS_EATEN]);
	}
}

/*
 * Player selection screen with controller labels and a rounds selector. UpdateRounds writes the
 * chosen count into the label, so 3 gives ROUNDS: 3. Show and hide defer to the base screen.
 */
using UnityEngine;
using CyraRix;

public class PlayerSelectionScreen : BaseScreen
{
	public tk2dTextMesh[] zombieControllerText;
	public GameObject selectRoundsOptions;
	public tk2dTextMesh roundCounter;
	
	public PlayerSelectionScreen ()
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
	
	public void UpdateRounds(int rounds)
	{
		roundCounter.text = string.Format("ROUNDS: {0}",rounds);
	}
}

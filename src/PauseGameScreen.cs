/*
 * Pause screen whose show skips the base behaviour and only sets full scale at position (0, 0,
 * -1). Hiding uses the base behaviour.
 */
using UnityEngine;
using CyraRix;

public class PauseGameScreen : BaseScreen
{
	public PauseGameScreen ()
	{
	}
	
	public override void ShowScreen ()
	{
		transform.localScale = Vector3.one;
		transform.position = new Vector3(0,0,-1f);
	}
	
	public override void HideScreen ()
	{
		base.HideScreen();
	}
}

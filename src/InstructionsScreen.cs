/*
 * Screen that, on top of the base show and hide, starts every child ChompHint blinking when shown
 * and fades the hints out when hidden.
 */
using UnityEngine;

public class InstructionsScreen : CyraRix.BaseScreen
{
	public InstructionsScreen ()
	{
	}
	
	public override void ShowScreen ()
	{
		base.ShowScreen();
		
		// Without the includeInactive argument, only hints on active objects are found.
		ChompHint[] chompHints = GetComponentsInChildren<ChompHint>();
		foreach(ChompHint ch in chompHints)
			ch.ShowHint();
	}

	public override void HideScreen ()
	{
		base.HideScreen();
		
		ChompHint[] chompHints = GetComponentsInChildren<ChompHint>();
		foreach(ChompHint ch in chompHints)
			ch.HideHint();
	}
}

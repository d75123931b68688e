/*
 * Screen holding the music and effects sliders and their percentage labels; show and hide only
 * defer to the base screen.
 */
using UnityEngine;

public class OptionsScreen : CyraRix.BaseScreen
{
	public tk2dUIScrollbar musicSlider;
	public tk2dTextMesh musicPercentage;
	public tk2dUIScrollbar sfxSlider;
	public tk2dTextMesh sfxPercentage;
	
	
	public OptionsScreen ()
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
}

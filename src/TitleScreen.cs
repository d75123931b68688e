/*
 * Title screen that shows each child MenuButton after the base show and hides them before the base
 * hide.
 */
using UnityEngine;
using CyraRix;

public class TitleScreen : BaseScreen
{

	public TitleScreen ()
	{
	}
	
	public override void ShowScreen ()
	{
		base.ShowScreen();
		
		MenuButton[] buttons = GetComponentsInChildren<MenuButton>();
		foreach(MenuButton b in buttons)
			b.ShowButton();
	}
	
	public override void HideScreen ()
	{
		// The buttons are hidden before base.HideScreen runs, the reverse of ShowScreen's order.
		MenuButton[] buttons = GetComponentsInChildren<MenuButton>();
		foreach(MenuButton b in buttons)
			b.HideButton();
		
		base.HideScreen ();
	}
}

/*
 * Store screen that holds its market text, back button and the buy and purchased displays; it adds
 * no behaviour.
 */
using UnityEngine;
using CyraRix;

public class StoreScreen : BaseScreen
{
	public tk2dTextMesh marketDesc;
	public tk2dTextMesh marketTitle;
	public GameObject backButton;
	
		public GameObject buyDisplay;
		public GameObject purchasedDisplay;
	
	public StoreScreen ()
	{

	}
}

/*
 * Shows the text of the Resources asset named version on this object's tk2dTextMesh, or "version
 * unknown" when no such asset loads.
 */
using UnityEngine;

public class VersionDisplay : MonoBehaviour {
	private string versionText = "version unknown" ;

	// Use this for initialization
	void Start () {
	
		var versionLabel = Resources.Load("version", typeof(TextAsset)) as TextAsset ;
		if (versionLabel != null) {
						versionText = versionLabel.text;
				} 

		tk2dTextMesh textMesh = this.GetComponent<tk2dTextMesh> ();
		textMesh.text = versionText;
	}
}

/*
 * Shows a short label that rises, fades and then destroys itself. ShowText instantiates the game
 * manager's prefab at a world position and starts two tweens over displayTime. One fades the
 * colour's alpha to 0 with EaseInQuart after a delay of a tenth of displayTime. The other raises
 * the position by floatDistance, and its completion destroys the object.
 */
using UnityEngine;
using Holoville.HOTween;

public class FloatingText : MonoBehaviour 
{
	public tk2dTextMesh textMesh;
	
	public float floatDistance = 1.0f;
	
	public static void ShowText(string text, Vector3 worldPosition, Color col, float displayTime = 2.0f)
	{
		GameObject go = Instantiate(HHZGameManager.instance.floatingTextPrefab) as GameObject;
		go.transform.position = worldPosition;
		go.name = worldPosition.ToString()+ "_"+text;
		
		FloatingText floatText = go.GetComponent<FloatingText>();
		
		floatText.textMesh.color = col;
		// Only alpha drops, so the text fades without changing hue.
		Color transparentColor = new Color(floatText.textMesh.color.r, floatText.textMesh.color.g, floatText.textMesh.color.b, 0);
		floatText.textMesh.text = text;
		// With displayTime 5, the fade waits 0.5 seconds before starting.
		HOTween.To(floatText.textMesh, displayTime, "color", transparentColor, false, EaseType.EaseInQuart, displayTime/10.0f);
		Vector3 newPos = floatText.transform.position;
		newPos.y += floatText.floatDistance;
		HOTween.To(floatText.transform, displayTime, new TweenParms().Prop("position", newPos)
			.Ease(EaseType.EaseInSine).OnComplete(floatText.onEndOfSequence));
	}
	
	private void onEndOfSequence() 
	{
		Destroy(gameObject);
	}
	
}

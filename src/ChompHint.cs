/*
 * A blinking hint made of a text mesh and a touch-area sprite, driven by two looping HOTween
 * sequences. Start builds both sequences, so ShowHint and HideHint need Start to have run first.
 * ShowHint makes both parts transparent and restarts the blinking. HideHint pauses the blinking
 * and fades both parts to transparent over fadeOutTime.
 */
using UnityEngine;
using Holoville.HOTween;

public class ChompHint : MonoBehaviour 
{

	public tk2dTextMesh textMesh;
	public tk2dSprite touchArea;
	
	public float hintDisplayTime = 5.0f;
	public float blinkSpeed = 1.0f;
	public Color startColor = Color.white;
	public Color endColor = Color.red;
	
	private Color transparentColor = new Color(0,0,0,0);
	
	public float fadeOutTime = 0.5f;
	
	public Color touchAreaStartColor;
	public Color touchAreaEndColor;
	
	private Sequence blinkSeq,touchBlinkSeq;
	
	
	void Start()
	{
		// Loops(-1, Yoyo) repeats forever, playing forward then backward. Each pass tweens to the
		// start, end and start colours, so with blinkSpeed 1 a pass takes 3 seconds.
		blinkSeq = new Sequence(new SequenceParms().Loops(-1, LoopType.Yoyo));
		blinkSeq.Append(HOTween.To(textMesh, blinkSpeed, "color", startColor));
		blinkSeq.Append(HOTween.To(textMesh, blinkSpeed, "color", endColor));
		blinkSeq.Append(HOTween.To(textMesh, blinkSpeed, "color", startColor));
		
		touchBlinkSeq = new Sequence(new SequenceParms().Loops(-1, LoopType.Yoyo));
		// The touch area blinks three times slower: with blinkSpeed 1 each step takes 3 seconds,
		// or 9 seconds a pass.
		touchBlinkSeq.Append(HOTween.To(touchArea, blinkSpeed*3, "color", touchAreaStartColor));
		touchBlinkSeq.Append(HOTween.To(touchArea, blinkSpeed*3, "color", touchAreaEndColor));
		touchBlinkSeq.Append(HOTween.To(touchArea, blinkSpeed*3, "color", touchAreaStartColor));
	}
	
	public void ShowHint()
	{
		// Setting the colour to transparent first makes the restarted blink begin from invisible.
		textMesh.color = transparentColor;
		blinkSeq.Restart();
		touchArea.color = transparentColor;
		touchBlinkSeq.Restart();
	}
	
	public void HideHint()
	{
		
		// The sequences are paused before the fade-out tweens start on the same colour properties.
		blinkSeq.Pause();
		touchBlinkSeq.Pause();
		HOTween.To(textMesh, fadeOutTime, "color", transparentColor);
		HOTween.To(touchArea, fadeOutTime, new TweenParms().Prop("color", transparentColor)
			.OnComplete(onHideCompleted));
	}
	
	private void onHideCompleted()
	{
	}
	
	void Update () 
	{
	
	}
}

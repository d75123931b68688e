/*
 * Logo splash that shrinks the logo to a tenth of its scale at Start and tweens it back to its
 * original scale over animTime. A sound plays once when half of animTime has passed.
 */
using UnityEngine;
using Holoville.HOTween;

public class LogoScreen : CyraRix.BaseScreen 
{
	public GameObject logo;
	public AudioClip monkeySound;
    public float animTime = 10.0f;
    private float timer;
	private Vector3 logoOriginalScale;
	
	private void Start()
	{
		timer = animTime;
		
		logoOriginalScale = logo.transform.localScale;
		logo.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		HOTween.To(logo.transform, animTime, "localScale", logoOriginalScale, false, EaseType.EaseOutExpo, 0.1f);
	}
	
	private void Update()
	{
		if(timer>0)
		{
			timer -= Time.deltaTime;
			// With animTime 10, the sound plays once the timer drops below 5. Setting timer to 0
			// stops further checks, so the sound plays only once.
			if(timer < animTime/2)
			{
				timer = 0;
				AudioSource.PlayClipAtPoint(monkeySound, Vector3.zero);
			}
		}
	}
}

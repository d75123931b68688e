/*
 * Owns three AudioSources on this object, one each for looping music, one-shot effects and voice
 * lines, and exposes their volumes. Awake creates the sources, then Start loads their volumes from
 * PlayerPrefs, and OnDestroy writes them back, so volume changes carry over between runs through
 * that pair. Extra sources can be added to other objects at the current channel volume, and
 * StopInstancedSounds silences any extra sources on this object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyraRix
{
	public class AudioManager : MonoBehaviour
	{
		public AudioSource MusicSource ;
		public AudioSource SfxSource ;
		public AudioSource VoiceSource ;

		public static float DefaultMusicVolume = 0.5f ;
		public static float DefaultSfxVolume = 0.75f ;
		public static float DefaultVoiceVolume = 0.75f ;

		// PLAY MULTIPLE SOUNDS
		public void PlaySFX(AudioClip clip)
		{
			// PlayOneShot lets several effects overlap on the single effects source instead of
			// cutting each other off.
			SfxSource.PlayOneShot (clip);
		}

		public void PlaySFX(IList<AudioClip> clips)
		{
			// PickRandomItem returns null for a null or empty list, and that null is passed
			// straight on to PlaySFX.
			PlaySFX (Utils.PickRandomItem (clips));
		}

		public void PlayVoice(AudioClip clip)
		{
			VoiceSource.PlayOneShot (clip);
		}

		public void PlayVoice(IList<AudioClip> clips)
		{
			PlayVoice (Utils.PickRandomItem (clips));
		}

		public float MusicVolume
		{
			get { return MusicSource.volume; }
			set { MusicSource.volume = value; }
		}
	
		public float SfxVolume
		{
			get { return SfxSource.volume; }
			set { SfxSource.volume = value; }
		}

		public float VoiceVolume
		{
			get { return VoiceSource.volume; }
			set { VoiceSource.volume = value; }
		}

		/// <summary>
		/// The new source copies the music volume at the time of the call and does not follow later
		/// changes to MusicVolume.
		/// </summary>
		public AudioSource AddMusicAudioSource(GameObject go)
		{
			AudioSource source = go.AddComponent (typeof(AudioSource)) as AudioSource ;
			source.playOnAwake = false ;
			source.volume = MusicVolume ;

			return source ;
		}
		public AudioSource AddSfxAudioSource(GameObject go)
		{
			AudioSource source = go.AddComponent (typeof(AudioSource)) as AudioSource ;
			source.playOnAwake = false ;
			source.volume = SfxVolume ;

			return source ;
		}

		public AudioSource AddVoiceAudioSource(GameObject go)
		{
			AudioSource source = go.AddComponent (typeof(AudioSource)) as AudioSource ;
			source.playOnAwake = false ;
			source.volume = VoiceVolume ;

			return source ;
		}

		/// <summary>
		/// Compares each AudioSource on this GameObject against the three channel sources, so only
		/// sources added here through the Add methods or elsewhere are stopped.
		/// </summary>
		public void StopInstancedSounds()
		{
			// loop through any other sound sources on this object and stop them.
			var allSources = GetComponents(typeof(AudioSource)) ;
			for(int i = 0; i < allSources.Length; ++i)
			{
				var nextItem = allSources[i] as AudioSource ;

				if(nextItem != MusicSource &&
				   nextItem != SfxSource &&
				   nextItem != VoiceSource)
					nextItem.Stop();
			}
		}

		void Start()
		{
			// Start runs after Awake, so the three sources exist by the time their volumes are
			// loaded.
			InitFromPlayerInfo();
		}

		public void InitFromPlayerInfo()
		{
			// Each key falls back to its static default when nothing was saved yet, e.g. music
			// starts at 0.5 on a first run.
			MusicSource.volume = PlayerPrefs.GetFloat("MusicVolume", DefaultMusicVolume);
			SfxSource.volume = PlayerPrefs.GetFloat("SfxVolume", DefaultSfxVolume);
			VoiceSource.volume = PlayerPrefs.GetFloat("VoiceVolume", DefaultVoiceVolume);

			Debug.Log ("Music volume: " + MusicVolume);
			Debug.Log ("Sfx volume: " + SfxVolume);
			Debug.Log ("Voice volume: " + VoiceVolume);
		}

		/// <summary>
		/// Volumes reach PlayerPrefs only here, so a change made through the volume properties is
		/// lost if this object is never destroyed.
		/// </summary>
		void OnDestroy()
		{
			Debug.Log ("AudioManager - saving volume preferences");
			PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
			PlayerPrefs.SetFloat("SfxVolume", SfxVolume);
			PlayerPrefs.SetFloat("VoiceVolume", VoiceVolume);
		}

		public void AttachTo(GameObject go)
		{
			// A null target detaches this object to the scene root instead of leaving it under its
			// old parent.
			if (go != null) {
				// attach this transfomr to the target.
				transform.parent = go.transform ;
			}
			else
			{
				transform.parent = null;
			}

			// set transform to zero'd
			transform.localPosition = Vector3.zero ;

			// make sure it is active
			gameObject.SetActive (true);
		}
		public void StartMusic(AudioClip musicClip)
		{
			MusicSource.clip = musicClip;
			// Looping is set on every call, so any clip passed in repeats until StopMusic.
			MusicSource.loop = true;
			MusicSource.Play();
		}

		public void StopMusic()
		{
			// stop the song
			MusicSource.Stop() ;
			// remove the clip for memory reasons
			MusicSource.clip = null;
		}

		public bool IsMusicPlaying()
		{
			return MusicSource.isPlaying ;
		}

		/// <summary>
		/// Awake replaces any sources assigned in the inspector with three fresh ones and adds the
		/// scene's AudioListener to this object.
		/// </summary>
		public void Awake()
		{
			Debug.Log("***Adding AudioListener");
			gameObject.AddComponent(typeof(AudioListener));

			Debug.Log("***Adding Music Audio source");
			MusicSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
			MusicSource.playOnAwake = false ;

			Debug.Log("***Adding Sfx Audio source");
			SfxSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
			SfxSource.playOnAwake = false ;

			Debug.Log("***Adding Voice Audio source");
			VoiceSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
			VoiceSource.playOnAwake = false ;
		}
	}
}

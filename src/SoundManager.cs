/*
 * Plays the sound effects. Instance finds an existing SoundManager or creates one on a new
 * GameObject, and Awake gives it an AudioSource and keeps it across scene loads. Each clip plays
 * once over whatever is already playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private static SoundManager _instance;
	public static SoundManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<SoundManager>();
			}
			if (_instance == null)
			{
				GameObject go = new GameObject("SoundManager");
				_instance = go.AddComponent<SoundManager>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (!audio)
		{
			gameObject.AddComponent<AudioSource>();
		}
		DontDestroyOnLoad(this);
	}

	public void PlayAudioClip(AudioClip audioClip)
	{
		// Plays once, without looping and without cutting off the clips already playing.
		audio.PlayOneShot(audioClip);
	}

	public void SetVolume(float percent)
	{
		// Takes a percentage, so 50 becomes volume 0.5.
		audio.volume = percent * 0.01f;
	}

	public bool IsMute
	{
		get
		{
			return audio.mute;
		}
		set
		{
			audio.mute = value;
		}
	}
}

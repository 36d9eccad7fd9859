/*
 * Its Awake adds an AudioSource and publishes the instance, so it must run before
 * PlayBackGroundMusic, which loads Music/ plus the enum name.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;

	private AudioSource _bgmSource;

	void Awake()
	{
		instance = this;
		_bgmSource = this.gameObject.AddComponent<AudioSource>();
	}

	public void PlayBackGroundMusic(MusicType type, bool loop)
	{
		_bgmSource.clip = Resources.Load<AudioClip>("Music/" + type);
		_bgmSource.loop = loop;
		_bgmSource.Play();
	}
}

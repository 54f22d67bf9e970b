/*
 * Holds the game's six sound sources and plays them on request through the static instance set in
 * Awake. Menu music follows the Music preference at start and whenever MENUBG runs again. Each
 * effect plays only while SFX is on, with a missing SFX key counting as on.
 */
using UnityEngine;

public class Audio_Controller : MonoBehaviour {

	public static Audio_Controller instance;

	public AudioSource MenuMusic;
	public AudioSource EngineLoop;
	public AudioSource DestinationSound;
	public AudioSource CollectingSound;
	public AudioSource LevelFinishSound;
	public AudioSource LevelFailedSound;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		MENUBG ();
	}

	// A missing key counts as on, as in AudioManager.
	public void MENUBG ()
	{
		if (!PlayerPrefs.HasKey ("Music") || PlayerPrefs.GetInt ("Music") == 1)
		{
			MenuMusic.Play ();
		}
		else
		{
			MenuMusic.Stop ();
		}
	}

	public void DESTINATION ()
	{
		PlaySFX (DestinationSound);
	}

	public void COLLINTING ()
	{
		PlaySFX (CollectingSound);
	}

	public void LEVELFINISH ()
	{
		PlaySFX (LevelFinishSound);
	}

	public void LEVELFAILD ()
	{
		PlaySFX (LevelFailedSound);
	}

	void PlaySFX (AudioSource sound)
	{
		if (!PlayerPrefs.HasKey ("SFX") || PlayerPrefs.GetInt ("SFX") == 1)
		{
			sound.Play ();
		}
	}
}

/*
 * Keeps paired on/off buttons for music and sound effects in step with the "Music" and "SFX" keys
 * in PlayerPrefs, where 1 means on. The button for the current state is made non-interactable, so
 * only the opposite choice can be clicked. Music changes also call
 * Audio_Controller.instance.MENUBG().
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
	private void Start()
	{
		// With no saved key, the buttons keep the interactable states set in the scene.
		if (PlayerPrefs.HasKey("Music"))
		{
			int @int = PlayerPrefs.GetInt("Music");
			// Any stored value other than 1 counts as off.
			if (@int == 1)
			{
				this.btnMusicOn.interactable = false;
				this.btnMusicOff.interactable = true;
			}
			else
			{
				this.btnMusicOn.interactable = true;
				this.btnMusicOff.interactable = false;
			}
		}
		if (PlayerPrefs.HasKey("SFX"))
		{
			int int2 = PlayerPrefs.GetInt("SFX");
			if (int2 == 1)
			{
				this.btnSFXOn.interactable = false;
				this.btnSFXOff.interactable = true;
			}
			else
			{
				this.btnSFXOn.interactable = true;
				this.btnSFXOff.interactable = false;
			}
		}
	}

	public void ButtonMusicOn()
	{
		this.btnMusicOff.interactable = true;
		this.btnMusicOn.interactable = false;
		PlayerPrefs.SetInt("Music", 1);
		Audio_Controller.instance.MENUBG();
	}

	public void ButtonMusicOff()
	{
		this.btnMusicOn.interactable = true;
		this.btnMusicOff.interactable = false;
		PlayerPrefs.SetInt("Music", 0);
		Audio_Controller.instance.MENUBG();
	}

	public void ButtonSFXOn()
	{
		this.btnSFXOn.interactable = false;
		this.btnSFXOff.interactable = true;
		// Sound effect changes only save the setting and update the buttons.
		PlayerPrefs.SetInt("SFX", 1);
	}

	public void ButtonSFXOff()
	{
		this.btnSFXOn.interactable = true;
		this.btnSFXOff.interactable = false;
		PlayerPrefs.SetInt("SFX", 0);
	}

	public Button btnMusicOn;

	public Button btnMusicOff;

	public Button btnSFXOn;

	public Button btnSFXOff;
}

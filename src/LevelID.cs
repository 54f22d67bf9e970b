/*
 * Each time the button is enabled, it reads its level number from its first child's Text and
 * allows clicks only for levels up to the saved "LevelNo". A click passes that number and ShipType
 * to GameManager.LevelSelected.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelID : MonoBehaviour {

	public static LevelID instance;
	public int Level_ID;
	public TypeOfBoat ShipType;

	void OnEnable () 
	{
		Level_ID = int.Parse(transform.GetChild(0).GetComponent<Text>().text.ToString());
		PlayerPrefs.SetInt ("llll",Level_ID);
		int levelno = 0;
		if (PlayerPrefs.HasKey ("LevelNo")) {
			levelno = PlayerPrefs.GetInt ("LevelNo");
			if (Level_ID <= levelno) {
				GetComponent<Button> ().interactable = true;
			} else {
				GetComponent<Button> ().interactable = false;
			}
		} else {
			// On first run it saves level 1 as reached and leaves the button state unchanged.
			PlayerPrefs.SetInt ("LevelNo", 1);
		}
	}

	public void ButtonChooseLevel()
	{
		GameManager.instance.LevelSelected (ShipType, Level_ID, ShipType);
	}


	void Start () 
	{
		instance = this;
	}
}

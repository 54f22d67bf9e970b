using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	public static Timer instance;
	public float TimeLeft;

	void Awake ()
	{
		instance = this;
	}

	// Scaled time, so a pause stops the countdown.
	void Update ()
	{
		if (TimeLeft > 0)
		{
			TimeLeft -= Time.deltaTime;
			GetComponent<Text> ().text = ((int)TimeLeft).ToString ();
			if (TimeLeft <= 0)
			{
				GameManager.instance.IsGameOver ();
			}
		}
	}
}

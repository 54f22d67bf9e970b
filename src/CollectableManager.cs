using UnityEngine;

public class CollectableManager : MonoBehaviour {

	// Handed over by LevelManager.GetFinalDestination when the boat reaches the TempDestination.
	public GameObject Destination;

	void Update ()
	{
		if (Destination != null)
		{
			Destination.SetActive (true);
		}
	}
}

/*
 * Holds per-level objective tables set in the inspector and looks them up by level number for
 * GameManager's mission setup. Each getter scans the whole list, so the last matching entry wins,
 * and returns a fresh default object when no entry matches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable, so the Ferry list can be edited in the inspector.
/// </summary>
[System.Serializable]
public class Ferry
{
	public int LevelNo;
	public Transform Destination;
	public int RepNeed;
	public float Time;
	public bool WithoutAnyDamage;
	public float XP;
}

public class LevelManager : MonoBehaviour {

	public static LevelManager instance;

	public GameObject FinalDestination28; 
		public GameObject FinalDestination29;

	public List<Ferry> FerryObjectives = new List<Ferry> ();
	public List<Cargo> CargoObjectives = new List<Cargo> ();
	public List<Racing> RacingObjectives = new List<Racing> ();
	public List<Rescue> RescueObjectives = new List<Rescue> ();

	public List<GameObject> LevelObjects = new List<GameObject> ();

	void Start () 
	{
		instance = this;
	}

	/// <summary>
	/// Example: if two entries both have LevelNo 3, level 3 gets the later one. If none has 3, the
	/// caller receives an empty Ferry.
	/// </summary>
	public Ferry GetFerryObjectives( int LevelNo)
	{
		Ferry objective = new Ferry ();
		for (int i = 0; i < FerryObjectives.Count; i++) 
		{
			if (FerryObjectives [i].LevelNo == LevelNo) 
			{
				objective = FerryObjectives [i];
			}
		}
		return objective;
	}

	public Cargo GetCargoObjectives(int LevelNo)
	{
		Cargo objective = new Cargo();
		for (int i = 0; i < CargoObjectives.Count; i++) 
		{
			if (CargoObjectives[i].LevelNo == LevelNo) 
			{
				objective = CargoObjectives[i];
			}
		}
		return objective;
	}

	public Racing GetRacingObjectives(int LevelNo)
	{
		Racing objective = new Racing();
		for (int i = 0; i < RacingObjectives.Count; i++) 
		{
			if (RacingObjectives[i].LevelNo == LevelNo) 
			{
				objective = RacingObjectives[i];
			}
		}
		return objective;
	}

	public Rescue GetRescueObjectives(int LevelNo)
	{
		Rescue objective = new Rescue();
		for (int i = 0; i < RescueObjectives.Count; i++) 
		{
			if (RescueObjectives[i].LevelNo == LevelNo) 
			{
				objective = RescueObjectives[i];
			}
		}
		return objective;
	}

	/// <summary>
	/// Only levels 28 and 29 get a final destination, written into the CollectableManager on
	/// LevelObjects[0] or [1]. Any other level number does nothing.
	/// </summary>
	public void GetFinalDestination(int levelNo)
	{
		switch (levelNo) {
		case 28:
			this.LevelObjects [0].GetComponent<CollectableManager> ().Destination = FinalDestination28;
			break;
		case 29:
			this.LevelObjects [1].GetComponent<CollectableManager> ().Destination = FinalDestination29;
			break;
		}
	}
}

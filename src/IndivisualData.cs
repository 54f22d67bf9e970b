/*
 * Serializable per-level settings for cargo, racing and rescue levels, editable in the Inspector:
 * level number, time, XP and each mode's targets.
 */
using UnityEngine;

[System.Serializable]
public class Cargo
{
    public int LevelNo;
    public Transform Destination;
    public int RepNeed;
    public float Time;
    public bool WithoutAnyDamage;
    public float XP;
}

[System.Serializable]
public class Racing
{
    public int LevelNo;
    public int NoOfCheckpoints;
    public Transform[] Checkpoints;

    public float Time;
    public float XP;
}

[System.Serializable]
public class Rescue
{
    public int LevelNo;
    public int NoOfPeople;
    public float Time;
    public float XP;
}

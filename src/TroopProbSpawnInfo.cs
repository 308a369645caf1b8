using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds spawn transforms assigned in the inspector in five lists: one for the free zone and one
/// for each of four wreck zones.
/// </summary>
public class TroopProbSpawnInfo : MonoBehaviour
{
    public List<Transform> FreeZoneSpawns;

    // Wreck1
    public List<Transform> Wreck1ZoneSpawns;

    // Wreck2
    public List<Transform> Wreck2ZoneSpawns;

    // Wreck3
    public List<Transform> Wreck3ZoneSpawns;

    // Wreck4
    public List<Transform> Wreck4ZoneSpawns;
}

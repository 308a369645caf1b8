/*
 * Pairs a map type with the prefab used for that map.
 */
using UnityEngine;

public class MapDB
{
    public eMapType Type;
    public GameObject Prefab;
}

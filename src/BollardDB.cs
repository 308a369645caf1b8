/*
 * Holds nothing but a prefab reference for a bollard entry.
 */
using UnityEngine;

public class BollardDB
{
    public GameObject   Prefab;
}

/*
 * Holds a single prefab reference and nothing else.
 */
using UnityEngine;

public class ProbDB
{
    public GameObject   Prefab;
}

/*
 * Exposes the boss's inspector-bound fire spawn transforms; the indexer returns one spawn's world
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossFireSpawn : MonoBehaviour
{
    public List<Transform> BindFireSpawns;

    public Vector3 this[int index]
    {
        get
        {
            var fireSpwanPos = BindFireSpawns[index].position;
            return fireSpwanPos;
        }
    }
}

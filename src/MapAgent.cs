/*
 * Runs the breakable towns of a battle map. MapAgent records world positions of active wreck spawn
 * spots in Awake, and SetNewMap sends SetNewTown to every transform in its hierarchy, itself
 * included, to reset pieces. MapBlockTownBreaker breaks once when a collider tagged Beast enters,
 * asks its agent for a break effect at its position, and 0.2 seconds later sends SetDestroySprite
 * to its own object.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapAgent : MonoBehaviour
{
    public List<Vector2> CandidWreckSpawnPos { get; set; }

    void Awake()
    {
        CandidWreckSpawnPos = new List<Vector2>();

        // Without the include-inactive flag, only active spawn spots are found.
        MapBlockWreckSpawnSpot[] wreckSpawnCandids = gameObject.GetComponentsInChildren<MapBlockWreckSpawnSpot>();

        for (int i = 0; i < wreckSpawnCandids.Length; i++)
        {
            // World positions are taken once here; spots moved later are not reflected.
            CandidWreckSpawnPos.Add(wreckSpawnCandids[i].transform.position);
        }
    }

    public void Initialize()
    {
    }

    public void SetNewMap()
    {
        Transform[] mapBlocks = gameObject.GetComponentsInChildren<Transform>();

        // 아파트가 재활용하는 blockPiece를 가지고 있고
        // 녀석은 위치가 초기화 될 때마다 스프라이트를 원래대로 돌려놔야 함
        for (int i = 0, cnt = mapBlocks.Length; i < cnt; i++)
        {
            // DontRequireReceiver lets blocks without a SetNewTown handler pass silently.
            mapBlocks[i].SendMessage("SetNewTown", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnBreakTown(Vector3 townPos)
    {
        GameHost.TownBreakFXPool.PopObj(townPos);
    }
}






public class MapBlockTownBreaker : MonoBehaviour
{
    public MapAgent Agent;

    bool isBroken;

    void Awake()
    {
        isBroken = false;
    }

    public void SetNewTown()
    {
        // Cancelling drops a pending sprite change, so a reset town is not switched to its
        // destroyed sprite afterward.
        CancelInvoke();

        isBroken = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Later beast contacts are ignored until SetNewTown resets the flag.
        if (isBroken)
        {
            return;
        }


        if (other.tag == "Beast")
        {
            isBroken = true;

            Agent.OnBreakTown(transform.position);

            // The sprite change waits 0.2 seconds after the break effect starts.
            Invoke("RequestChangeSprite", 0.2f);
        }
    }

    void RequestChangeSprite()
    {
        gameObject.SendMessage("SetDestroySprite", SendMessageOptions.DontRequireReceiver);
    }

    void OnDestroy()
    {
        // A pending sprite change is cancelled so it does not fire after destruction.
        CancelInvoke();
    }
}



// 에디터에서도 실행
[ExecuteInEditMode]
public class MapBlockWreckSpawnSpot : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Holds only a prefab reference, with no other data.
/// </summary>
public class WreckDB
{
    // 파괴물 프리팹 로드
    public GameObject   Prefab;
}

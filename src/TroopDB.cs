/*
 * Builds a troop definition from predefined data and a prefab. Every property has a private
 * setter, so only the constructor sets them and the object stays fixed afterwards. IsSameRole
 * compares the stored role with a given one.
 */
using UnityEngine;
using System.Collections.Generic;


public class TroopDB
{
    public TroopDB(TroopPredefinedData troopData, GameObject prefab)
    {
        Prefab = prefab;
        Size = troopData.Size;
        Role = troopData.Role;
        FireType = troopData.FireType;
        // The source member is spelled OntTimeShootCount and is read as it stands.
        OneTimeShootCount = troopData.OntTimeShootCount;

        // Copies the entries into a new list sized to match, so later changes to the source list
        // do not alter this troop.
        CoverageRegion = new List<eMapType>(troopData.CoverageRegion.Count);
        for (int i = 0; i < troopData.CoverageRegion.Count; i++)
        {
            CoverageRegion.Add(troopData.CoverageRegion[i]);
        }
    }

    // 프리팹 로드
    public GameObject Prefab { get; private set; }

    // 적합 지역 로드
    public List<eMapType> CoverageRegion { get; private set; }

    // 사이즈 로드
    public eTroopSize Size { get; private set; }

    // 역할 로드
    public eTroopRole Role { get; private set; }

    // 공격 방식 로드
    public eTroopFire FireType { get; private set; }

    // 공격당 사격 회수 로드
    public int OneTimeShootCount { get; private set; }

    // 같은 역할 확인
    public bool IsSameRole(eTroopRole targetRole)
    {
        return Role == targetRole;
    }
}

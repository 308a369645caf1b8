/*
 * Troop settings set in the inspector on a prefab; Troop.InitializePlayValues removes this
 * component after setup.
 */
using System.Collections.Generic;
using UnityEngine;

public class TroopPredefinedData : MonoBehaviour
{
    public List<eMapType> CoverageRegion;

    [Space(10)]
    public eTroopSize Size;

    [Space(10)]
    public eTroopRole Role;

    [Space(10)]
    public eTroopFire FireType;

    [Space(10)]
    public int OntTimeShootCount;
}

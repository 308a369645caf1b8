/*
 * Inspector-bound spawn transforms for BossGeneral's missile launchers and main cannons.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossGeneralFireSpawn : MonoBehaviour
{
    public List<Transform> BindLauncherFireSpawns;
    public List<Transform> BindMainArmamentsFireSpawns;
}

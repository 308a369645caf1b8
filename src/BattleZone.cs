/*
 * Serializable holder for four scene transforms: the Prob, front troop, wreck and behind troop
 * areas.
 */
using UnityEngine;

[System.Serializable]
public class BattleZone
{
    public Transform ProbArea;
    public Transform TroopFrontArea;
    public Transform WreckArea;
    public Transform TroopBehindArea;
}

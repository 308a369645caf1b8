/*
 * Holds one timed display step: the object to show, the object to hide with it, and how many
 * seconds the step lasts.
 */
using UnityEngine;

public class EndingBonusData
{
    public GameObject m_kActiveGameObject;
    public GameObject m_kInActiveGameObject;
    public float m_fActiveTime;

    public EndingBonusData(GameObject kActiveGameObject, GameObject kInActiveGameObject, float fActiveTime)
    {
        this.m_kActiveGameObject = kActiveGameObject;
        this.m_kInActiveGameObject = kInActiveGameObject;
        this.m_fActiveTime = fActiveTime;
    }
}

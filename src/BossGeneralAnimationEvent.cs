/*
 * Animation event receivers that forward to ancestor components by method name via
 * SendMessageUpwards, reaching BossGeneral's cannon-pair and missile steps.
 */
using UnityEngine;

public class BossGeneralAnimationEvent : MonoBehaviour
{
    public void FireMainArmament1()
    {
        this.transform.SendMessageUpwards("FirstFire");
    }

    public void FireMainArmament2()
    {
        this.transform.SendMessageUpwards("SecondFire");
    }

    public void FireMainArmament3()
    {
        this.transform.SendMessageUpwards("ThirdFire");
    }

    public void FireMissile()
    {
        this.transform.SendMessageUpwards("OnMissileLauncher");
    }
}

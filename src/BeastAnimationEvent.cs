/*
 * Receives animation events from a beast's clips and passes them up the hierarchy with
 * SendMessageUpwards. Attack and skill events carry the world position of a contact transform.
 * When a step starts, a step effect is taken from GameHost's pool at that foot and the foot's x is
 * sent with OnStepLand. Step ends and wing flaps carry no data.
 */
using UnityEngine;

public class BeastAnimationEvent : MonoBehaviour
{
    /// <summary>
    /// Contact points whose world positions are sent with attack and skill events; each must be
    /// assigned before its event fires.
    /// </summary>
    public Transform ContactorA;
    public Transform ContactorB;
    public Transform FootA;
    public Transform FootB;

    public void EnableAutoFace()
    {
        transform.SendMessageUpwards("SetEnableAutoFaceMotion", true);
    }

    public void DisableAutoFace()
    {
        transform.SendMessageUpwards("SetDisableAutoFaceMotion");
    }

    public void Attack1HitEvent()
    {
        transform.SendMessageUpwards("OnAttackA", ContactorA.transform.position);
    }

    public void Attack2HitEvent()
    {
        transform.SendMessageUpwards("OnAttackB", ContactorB.transform.position);
    }

    public void SkillStartEvent1()
    {
        transform.SendMessageUpwards("OnActiveSkill", ContactorA.transform.position);
    }

    public void SkillStartEvent2()
    {
        transform.SendMessageUpwards("OnActiveSkill", ContactorB.transform.position);
    }

    public void BeastStepAStart()
    {
        // Converting to Vector2 drops z before the effect is placed and the x is reported.
        Vector2 footPos = FootA.transform.position;
        GameHost.BeastStepFXPool.PopObj(footPos);

        float footPosX = footPos.x;
        transform.SendMessageUpwards("OnStepLand", footPosX);
    }

    public void BeastStepAEnd()
    {
        transform.SendMessageUpwards("OnStepDepart");
    }

    public void BeastStepBStart()
    {
        Vector2 footPos = FootB.transform.position;
        GameHost.BeastStepFXPool.PopObj(footPos);

        float footPosX = footPos.x;
        transform.SendMessageUpwards("OnStepLand", footPosX);
    }

    public void BeastStepBEnd()
    {
        transform.SendMessageUpwards("OnStepDepart");
    }

    public void BeastWingFlap()
    {
        transform.SendMessageUpwards("OnWingFlap");
    }
}

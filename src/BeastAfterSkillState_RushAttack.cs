/*
 * Runs the rush-attack pattern after a skill fires. EnterAction attaches the skill FX to the
 * beast, saves the animator speed, raises it to 10, and starts the move animation with the
 * Skill_After trigger. Each DoingAction first tries a rush hit on a wreck. On a hit it deals
 * damage, undoes the FX and the animator changes, clears IsSkillOn and switches to Battle_Move.
 * Otherwise it moves the beast right, stopping it short of the leftmost live wreck, and reports a
 * camera move. ExitAction repeats the cleanup only if it has not run yet.
 */
using UnityEngine;

/// <summary>
/// BeastSkillType이 RushAttack인 Beast가 SkillAfter 상태에서 수행할 패턴.
/// </summary>
public class BeastAfterSkillState_RushAttack : BeastAfterSkillPattern
{
    #region Consts
    private const float RUSH_SPEED_VALUE = 35;
    private const float CAMERA_MOVE_OFFSETX = 8;
    private const float RUSH_ANIMATOR_SPEED = 10.0f;
    #endregion

    #region Member Variables
    /// <summary>
    /// Holds the animator speed saved on entry. Zero means it has already been restored, and
    /// ExitAction checks for that.
    /// </summary>
    private float m_fOriginAnimatorSpeed;
    /// <summary>
    /// Null when no FX is playing. StopRushAttackFX clears it, so the FX is never stopped twice.
    /// </summary>
    private GameObject m_kPlayedFXGameObject;				// 스킬로 나온 FX 객체.
    Transform m_kBeastTransfrom;
    #endregion

    public override void EnterAction()
    {
        m_kBeastTransfrom = m_kOwnerBeast.transform;
        m_kPlayedFXGameObject = GameHost.PlayFX(m_kOwnerBeast.Skill.Attribute.SkillFXPrefab, m_kBeastTransfrom.position, m_kBeastTransfrom);

        SetRushAnimatorSpeed();
        PlayRushAttackAnimator();
    }

    public override void DoingAction()
    {
        // Each frame starts with the hit test, so a beast already within range attacks before it
        // moves again.
        bool bIsInAttackRange = GameHost.AttemptAttackToWreckByRushSkill(m_kOwnerBeast);

        //// 공격 팔 거리 내의 Wreck이 있다면 공격 개시 및 돌격 공격.
        if (bIsInAttackRange)
        {
            // Damage is the beast's attack power scaled by the skill constant. For example, power
            // 10 and constant 1.5 give 15.
            float fPower = m_kOwnerBeast.GetAttackPower() * m_kOwnerBeast.Skill.Attribute.Constant;
            float fHealRatio = -1.0f;

            GameHost.SendDamageToWreck(m_kOwnerBeast.TargetWreck, m_kBeastTransfrom.position, fPower, fHealRatio);

            StopRushAttackFX();
            TurnBackAnimatorSpeed();
            // The FX, the animator speed and the IsMove flag must all be reset here, because
            // ExitAction will skip its cleanup once the saved speed is zero.
            FinishRushAttack();

            m_kOwnerBeast.Skill.IsSkillOn = false;
            m_kOwnerBeast.SetCurrentState(ePawnState.Battle_Move);

            return;
        }

        // With no live wreck left, the beast stands in place for the frame and is not
        // repositioned.
        Wreck kMostLeftSideLiveWreck = GameHost.BattleWreckGenerator.FindMostLeftSideLiveWreck();

        //// 돌격할 Wreck이 없다면 아무것도 하지 않음.
        if (kMostLeftSideLiveWreck == null)
        {
            return;
        }

        Vector3 kNextMovePos = GetNextMovePos();
        kNextMovePos = AttemptCorrectPos(kMostLeftSideLiveWreck, kNextMovePos);

        m_kBeastTransfrom.position = kNextMovePos;

        //// Raat 스킬 사용 시, 시야가 좌측으로 살짝 땡겨지는 연출을 추가.
        kNextMovePos.x += CAMERA_MOVE_OFFSETX;
        // kNextMovePos is a Vector3 copy, so the 8-unit shift moves only the camera target and not
        // the beast.
        m_kOwnerBeast.UpdateBehaviorScore(eCameraActType.Move, eBehaviorState.ToMove_Skill_Rush_Doing, kNextMovePos);
    }

    public override void ExitAction()
    {
        // Zero means TurnBackAnimatorSpeed already ran during a hit in DoingAction, so the cleanup
        // is not repeated.
        if (m_fOriginAnimatorSpeed == 0)
        {
            return;
        }

        StopRushAttackFX();
        FinishRushAttack();
        TurnBackAnimatorSpeed();
    }

    private void PlayRushAttackAnimator()
    {
        Animator beastAnimator = m_kOwnerBeast.Animator;
        beastAnimator.SetBool("IsMove", true);
        beastAnimator.SetTrigger("Skill_After");
    }

    private void FinishRushAttack()
    {
        m_kOwnerBeast.Animator.SetBool("IsMove", false);
    }

    private void SetRushAnimatorSpeed()
    {
        Animator beastAnimator = m_kOwnerBeast.Animator;

        m_fOriginAnimatorSpeed = beastAnimator.speed;
        beastAnimator.speed = RUSH_ANIMATOR_SPEED;
    }

    private void TurnBackAnimatorSpeed()
    {
        m_kOwnerBeast.Animator.speed = m_fOriginAnimatorSpeed;
        m_fOriginAnimatorSpeed = 0;
    }

    private Vector3 GetNextMovePos()
    {
        // Distance for this frame is deltaTime times 35. For example, a 0.02 s frame moves the
        // beast 0.7 units right.
        float fMovePosX = Time.deltaTime * RUSH_SPEED_VALUE;
        Vector3 kNextMovePos = m_kBeastTransfrom.position;

        // Vector3.right.x is 1, so this adds fMovePosX to x unchanged.
        kNextMovePos.x += Vector3.right.x * fMovePosX;

        return kNextMovePos;
    }

    /// <summary>
    /// 돌격시 움직임이 Wreck을 벗어나는 것을 못하도록 적절한 위치로 보정.
    /// </summary>
    private Vector3 AttemptCorrectPos(Wreck kWreck, Vector3 kNextBeastPos)
    {
        //// 현재 맨 왼쪽 Wreck의 특정 위치 이후로 이동하지 못하게 함.
        float fWreckPosX = kWreck.transform.position.x - m_kOwnerBeast.PlayStat.AttackRange;

        // The limit is the wreck's x minus the beast's attack range. For example, a wreck at x=20
        // with range 3 gives 17, so a next x of 17.4 becomes 17.01. The small extra keeps the
        // beast at or just past the limit.
        if (fWreckPosX < kNextBeastPos.x)
        {
            kNextBeastPos.x = fWreckPosX + 0.01f;
        }

        return kNextBeastPos;
    }

    private void StopRushAttackFX()
    {
        if (m_kPlayedFXGameObject == null)
        {
            return;
        }

        GameHost.StopFX(m_kPlayedFXGameObject);
        m_kPlayedFXGameObject = null;
    }
}

/*
 * A beast variant whose second-hand attack fires a breath instead of a pooled projectile;
 * OnAttackA keeps the base behavior. Initialize takes one breath player from a shared pool and
 * fetches its resources and attributes once, and every OnAttackB reuses that same player. Each
 * hit's damage is split across the breath's AffectCount. OnDestroy returns the player to the pool
 * before the base cleanup runs.
 */
using System;
using UnityEngine;
using IxriliaLibrary.Util;

public class BeastMechaKaiju : Beast
{
    private ProjectilePlayer m_kMechaKaijuBreathProjectile;
    private ProjectileRes m_kProjectileRes;
    private ProjectileAttr m_kProjectileAttr;

    public override void Initialize()
    {
        base.Initialize();

        InitializeBreathProjectile();
    }

    private void InitializeBreathProjectile()
    {
        eProjectileType projType = eProjectileType.Beast_MechaKaijuBreath;
        m_kMechaKaijuBreathProjectile = GameHost.MechaKaijuBreathProjectilePool.PopObj(Vector3.zero);
        m_kProjectileRes = GameHost.ProjectileResFactory[projType];
        m_kProjectileAttr = GameHost.GameDB.GetProjectileAttr(projType, this);
        // The breath's death callback is an empty action, so the player stays with this beast
        // until OnDestroy.
        m_kProjectileAttr.OnProjectilePlayerDeath = (player) => { };
    }

    public override void OnAttackB(Vector3 contactPos)
    {
        BreathHitToTarget(contactPos);
    }

    private void BreathHitToTarget(Vector2 vecContactPos)
    {
        if (TargetWreck == null)
        {
            //공격할 타겟이 Null 일때
            if (CurrentState != ePawnState.Battle_ForceIdle)
            {
                //패시브 스킬 발동되서 강제로 Idle 상태로 될 때는 애초에 공격 시도 조차 못하도록 한다.
                //( 곧바로 다음 상태로 넘어가버린다 하긴 얼마 못감, 레인이 바꼈음 )
                SetCurrentState(ePawnState.Battle_AfterAttack);
            }
            return;
        }

        // Unlike the base path, no owner is assigned here, and the target is known to be non-null
        // at this point.
        SetProjectileTargetPosition(m_kProjectileAttr);
        SetProjectileAffectValue(m_kProjectileAttr);
        ShootBreathProjectile(vecContactPos);

        GameHost.BeastSound.PlayAttackSFX(Stat.ID, eAttackHand.OnAttackB);

        if (CurrentState != ePawnState.Battle_Escape && CurrentState != ePawnState.Battle_ForceIdle)
        {
            //지금 타겟이 죽었으면 공격을 중단하고 AfterAttack 으로 넘어간다 예전함수 = IsDeathTargetWreck
            SetCurrentState(ePawnState.Battle_AfterAttack);
        }
    }

    private void SetProjectileTargetPosition(ProjectileAttr kProjectileAttr)
    {
        kProjectileAttr.TargetPosition = TargetWreck.transform.position;
        kProjectileAttr.TargetPosition.y = GameHost.BattleLaneHandler[0].y;
    }

    private void SetProjectileAffectValue(ProjectileAttr kProjectileAttr)
    {
        if (TargetWreck.CurrentState != ePawnState.Battle_Death)
        {
            var isCritical = UnityEngine.Random.value <= Stat.CriChance;
            // Splits the hit across the breath's ticks: 120 power over an AffectCount of 4 deals
            // 30 per tick.
            kProjectileAttr.AffectAmount = GetAttackPower() / kProjectileAttr.AffectCount;
            kProjectileAttr.CriRatio = isCritical ? Stat.CriRate : -1;
            kProjectileAttr.RewardChance = RewardChance.CreateRewardChance(Stat);
        }
    }

    /// <summary>
    /// Moves the single reused player to the contact point, then reinitializes and replays it on
    /// every shot.
    /// </summary>
    private void ShootBreathProjectile(Vector3 vecContactPos)
    {
        m_kMechaKaijuBreathProjectile.transform.position = vecContactPos;
        m_kMechaKaijuBreathProjectile.Initialize(m_kProjectileRes, m_kProjectileAttr);
        m_kMechaKaijuBreathProjectile.Play();
    }

    public override void OnDestroy()
    {
        GameHost.MechaKaijuBreathProjectilePool.PushObj(m_kMechaKaijuBreathProjectile);

        m_kMechaKaijuBreathProjectile = null;
        m_kProjectileRes = null;
        m_kProjectileAttr = null;

        base.OnDestroy();
    }
}

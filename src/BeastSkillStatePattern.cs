using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class BeastSkillPattern
{
    public Beast owner { get; private set; }
    public BeastSkill skill;
    public BeastSkillAttr skillAttr { get; private set; }

    public void CacheValues(Beast _beast)
    {
        owner = _beast;
        skill = owner.Skill;
        skillAttr = skill.Attribute;
    }

    public abstract void EnterAction();
    public abstract void DoingAction();
    public abstract void ExitAction();


    protected GameObject playSkillFXByBuffType(Vector3 spawnPos, Transform parent = null)
    {
        GameObject fxPlayedObj = GameHost.PlayFX(skillAttr.SkillFXPrefab, spawnPos, parent);

        return fxPlayedObj;
    }

    protected GameObject playFXCircleByBuffType(GameObject prefab, Vector3 spawnPos, Transform parent)
    {
        GameObject fxPlayedObj = GameHost.PlayFX(prefab, spawnPos, parent);

        return fxPlayedObj;
    }

    protected void playSkillActiveSFX(eSFX_Priority priority)
    {
        if (string.IsNullOrEmpty(skillAttr.SkillActiveSoundName))
            return;

        GameHost.PlaySFX(priority, skillAttr.SkillActiveSoundName);
    }

    protected virtual void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            Vector3 targetPos = owner.TargetWreck.transform.position;

            ProjectileAttr attr = getProjectileAttr(targetPos);
            shootProjectile(attr, contactPos);
        };
    }

    protected virtual void setSkillFinishCallBacks(GameObject fxPlayedObj = null)
    {
        skill.OnSkillFinish = () =>
        {
            skill.IsSkillOn = false;
        };
    }

    protected virtual void setOnFinishSkillAnimation(ePawnState state)
    {
        owner.OnSkillAnimationFinish = () =>
        {
            if (state != ePawnState.Battle_Escape)
                owner.SetCurrentState(state);
        };
    }

    protected virtual ProjectileAttr getProjectileAttr(Vector3 targetPos = default(Vector3))
    {
        ProjectileAttr attr = GameHost.GameDB.GetProjectileAttr(skillAttr.ProjectileType, owner);

        attr.TargetPosition = targetPos;

        attr.CriRatio = owner.Stat.CriRate;
        attr.RewardChance = RewardChance.CreateRewardChance(owner.Stat);

        attr.OnActFinish += () => 
        {
            skill.IsSkillOn = false;
        };

        attr.OnProjectilePlayerDeath = (ProjectilePlayer player) =>
        {

        };

        return attr;
    }


    protected virtual ProjectilePlayer shootProjectile(ProjectileAttr attr, Vector3 spawnPos, float startDelay = 0f)
    {
        ProjectileRes projectileRes = GameHost.ProjectileResFactory.GetProjectileResByBeastID(skillAttr.ProjectileType, owner.Stat.ID);

        ProjectilePlayer player = GameObjectCreator.Instantiate<ProjectilePlayer>(projectileRes.ProjectilePrefab.gameObject, spawnPos);
        Transform parent = GameHost.Bind.Battle.SkillProjectileTrans;

        SkillSoundSet soundSet = GameHost.BeastSound.GetSkillSoundSet(skillAttr.SkillType);

        if (soundSet != null)
        {
            projectileRes.SoundFileNames = soundSet.SkillHitFileName;
        }

        player.Initialize(projectileRes, attr, parent);
        player.Play(startDelay);

        return player;
    }
}

#if LEGACY_SKILL_STATES
public class BeastSkillState_NoSkill : BeastSkillPattern
{
    public override void EnterAction()
    {
        if (skill.IsSkillOn == false)
        {
            skill.IsSkillOn = true;
            skill.ForceRelease();
        }
    }

    public override void DoingAction()
    {
        if (UnityEngine.Random.value >= UnityEngine.Random.value)
        {
            owner.BuffController.ChangeBuffState(eBuffState.Idle);
            skill.IsSkillOn = false;
        }
    }

    public override void ExitAction()
    {
        owner.BuffController.ChangeBuffState(eBuffState.Idle);
    }
}
#endif

public class BeastSkillState_RushSkill : BeastSkillPattern
{
    public override void EnterAction()
    {
        RangeXInfo rangeX = RangeCreator.GetRangeX(eRangePivot.Right, owner.transform.position.x, 25f);

        if (GameHost.IsWreckInRange(rangeX) == false)
        {
            skill.IsSkillOn = false;
            owner.SetCurrentState(ePawnState.Battle_Move);

            return;
        }

        setSkillFinishCallBacks(playSkillFXByBuffType(owner.transform.position, null));
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

public class BeastSkillState_ProjectileSkill : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    {  }
}

public class BeastSkillState_ThunderProjectile : BeastSkillPattern
{
    ProjectilePlayer projectilePlayer;

    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    {  }

    public override void ExitAction()
    { }
}

public class BeastSkillState_PowerWaveProjectile : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    {  }
}

public class BeastSkillState_RockProjectile : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    {  }

    public override void ExitAction()
    { }
}


public class BeastSkillState_Cyclone : BeastSkillPattern
{
    ProjectilePlayer projectilePlayer;

    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            Vector3 targetPos = owner.TargetWreck.transform.position;

            ProjectileAttr attr = getProjectileAttr(targetPos);

            contactPos.y = GameHost.BattleLaneHandler[2].y;
            shootProjectile(attr, contactPos);
        };
    }

    public override void DoingAction()
    {  }

    public override void ExitAction()
    { }
}

public class BeastSkillState_AttackGoldUp : BeastSkillPattern
{
    GameObject loopFXObj;

    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();
    }
    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            FXElements fxElements = App.Instance.FXElements;

            playSkillActiveSFX(eSFX_Priority.Normal);
            playSkillFXByBuffType(owner.transform.position, null);
            playFXCircleByBuffType(fxElements.BeastSkillAttackGoldUpCircleFX.gameObject, owner.transform.position, owner.transform);
        };
    }

    protected override void setSkillFinishCallBacks(GameObject fxPlayedObj = null)
    {
        base.setSkillFinishCallBacks();

        owner.OnStageChange += () =>
        {
            skill.OnSkillFinish();

            skill.OnSkillFinish = () => { };
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

public class BeastSkillState_AttackGoldUpWhole : BeastSkillPattern
{
    BattleBeastGenerator beastGenerator;
    BattleBuffInfos buffInfos;

    public BeastSkillState_AttackGoldUpWhole()
    {
        beastGenerator = GameHost.BattleBeastGenerator;
        buffInfos = GameHost.BattleBuffInfos;
    }

    public override void EnterAction()
    {
        if (buffInfos.IsOnAttackGoldUpWhole == true)
        {
            skill.IsSkillOn = false;
            owner.SetCurrentState(ePawnState.Battle_Move);

            return;
        }

        buffInfos.IsOnAttackGoldUpWhole = true;
        buffInfos.AttackGoldUpWholeConstant = skill.Attribute.Constant;

        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();

    }
    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);
            playFXToWholeBeast();
        };
    }

    void playFXToWholeBeast()
    {
        List<Beast> beasts = beastGenerator.GenerateBeasts;
        FXElements fxElements = App.Instance.FXElements;

        playSkillFXByBuffType(owner.transform.position, null);

        for (int i = 0; i < beasts.Count; ++i)
        {
            Beast beast = beasts[i];

            if (beast.Skill.Attribute.SkillType == eSkillType.AttackGoldUp &&
                beast.Skill.IsSkillOn == true)
                continue;

            playFXCircleByBuffType(fxElements.BeastSkillAttackGoldUpCircleFX.gameObject, beasts[i].transform.position, beasts[i].transform);
        }
    }

    protected override void setSkillFinishCallBacks(GameObject fxPlayedObj = null)
    {
        base.setSkillFinishCallBacks();

        owner.OnStageChange += () =>
        {
            buffInfos.IsOnAttackGoldUpWhole = false;
            skill.OnSkillFinish();

            skill.OnSkillFinish = () => { };
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

#if LEGACY_SKILL_STATES
public class BeastSkillState_OffensePowerUp : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();

    }


    protected override void setSkillFinishCallBacks(GameObject fxPlayedObj = null)
    {
        base.setSkillFinishCallBacks();

        owner.OnStageChange += () =>
        {
            owner.Status.Attack /= (1f + skillAttr.Constant);
        };

    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

public class BeastSkillState_OffensePowerUpWhole : BeastSkillPattern
{
    BattleBeastGenerator beastGenerator;
    BattleBuffInfos buffInfos;

    public BeastSkillState_OffensePowerUpWhole()
    {
        beastGenerator = GameHost.BattleBeastGenerator;
        buffInfos = GameHost.BattleBuffInfos;
    }

    public override void EnterAction()
    {
        if(buffInfos.IsOnOffensePowerUpWhole == true)
        {
            skill.IsSkillOn = false;
            owner.SetCurrentState(ePawnState.Battle_Move);

            return;
        }

        buffInfos.IsOnOffensePowerUpWhole = true;

        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();
    }
    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);
            playFXToWholeBeast();
        };
    }

    void playFXToWholeBeast()
    {
        List<Beast> beasts = beastGenerator.GenerateBeasts;
        FXElements fxElements = App.Instance.FXElements;

        playSkillFXByBuffType(owner.transform.position, null);
    }

    protected override void setSkillFinishCallBacks(GameObject fxPlayedObj = null)
    {
        base.setSkillFinishCallBacks();

        owner.OnStageChange += () =>
        {
            owner.Status.Attack /= (1f + skillAttr.Constant);
            buffInfos.IsOnOffensePowerUpWhole = false;
        };

    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}
#endif

public class BeastSkillState_AttackSpeedUp : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();

    }
    protected override void setSkillFinishCallBacks(GameObject fxPlayedObj = null)
    {
        base.setSkillFinishCallBacks();

        skill.OnSkillFinish += () =>
        {
            FXCircleByAttackSpeedUpMaker fxmaker = owner.GetComponentInChildren<FXCircleByAttackSpeedUpMaker>();

            if(fxmaker != null)
            {
                fxmaker.gameObject.SetActive(false);
                GameObject.Destroy(fxmaker.gameObject);
            }

        };
            owner.OnStageChange += () =>
            {
                owner.Animator.speed = owner.Stat.AniSpeed;
            };
    }


    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            FXElements fxElements = App.Instance.FXElements;

            Vector3 spawnPos = owner.transform.position;

            playSkillActiveSFX(eSFX_Priority.Normal);
            playSkillFXByBuffType(spawnPos, null);
            playFXCircleByBuffType(fxElements.BeastSkillAttackSpeedUpCircleFX.gameObject, spawnPos, owner.transform);
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    {
    }
}

#if LEGACY_SKILL_STATES
public class BeastSkillState_HealSelf : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();
    }

    protected override void setSkillFinishCallBacks(GameObject fxPlayedObj = null)
    {
        base.setSkillFinishCallBacks();
    }

    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);
            playSkillFXByBuffType(owner.transform.position, null);
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

public class BeastSkillState_HealWhole : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();
    }
    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);
            playSkillFXByBuffType(owner.transform.position, null);
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}
#endif

public class BeastSkillState_HealOnSelfAttack : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();
    }

    protected override void setSkillFinishCallBacks(GameObject fxPlayedObj = null)
    {
        base.setSkillFinishCallBacks();
    }

    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {}; }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}


#if LEGACY_SKILL_STATES
public class BeastSkillState_SonicBoom : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    {  }

    public override void ExitAction()
    { }
}

public class BeastSkillState_ThunderDrop : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }
    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            Vector3 targetPos = owner.TargetWreck.transform.position;

            ProjectileAttr attr = getProjectileAttr(targetPos);

            contactPos.y = GameHost.BattleLaneHandler[2].y;
            shootProjectile(attr, contactPos);
        };
    }

    public override void DoingAction()
    {  }

    public override void ExitAction()
    { }
}
#endif


public class BeastSkillState_ThrowBolt : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

public class BeastSkillState_CarpetBoming : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }
    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            ProjectileAttr attr = getProjectileAttr(Vector3.zero);
          
            float delay = 0f;

            for (int i = 0; i < attr.AffectCount; ++i)
            {
                ProjectileAttr a = getProjectileAttr(owner.TargetWreck.transform.position);
                Vector3 spawnPos = owner.transform.position;

                spawnPos.x += a.Force * (i + 1);
                a.AffectPeriod = delay;
                delay += attr.AffectPeriod;

                shootProjectile(a, spawnPos, a.AffectPeriod);
            }
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}


public class BeastSkillState_ElectricWave : BeastSkillPattern
{
    public override void EnterAction()
    {
        RangeXInfo rangeX = RangeCreator.GetRangeX(eRangePivot.Right, owner.transform.position.x, 25f);

        if (GameHost.IsWreckInRange(rangeX) == false)
        {
            skill.IsSkillOn = false;
            owner.SetCurrentState(ePawnState.Battle_Move);

            return;
        }

        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Idle);

        owner.SetAnimatorBySkill();
    }
    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            ProjectileAttr attr = getProjectileAttr(Vector3.zero);

            attr.TargetPosition = new Vector3(owner.transform.position.x + attr.AffectRange, 0.0f, 0.0f);

            shootProjectile(attr, contactPos);

            owner.Skill.ProjectileAttr = attr;
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

public class BeastSkillState_EnergyWave : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();
    }

    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            ProjectileAttr attr = getProjectileAttr(Vector3.zero);

            attr.TargetPosition = new Vector3(owner.transform.position.x + attr.MoveDist, 0.0f, 0.0f);

            contactPos = owner.transform.position;
            contactPos.x += 2f;
            contactPos.y = GameHost.BattleLaneHandler[2].y;

            shootProjectile(attr, contactPos);
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

#if LEGACY_SKILL_STATES
public class BeastSkillState_ThrowRock : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

public class BeastSkillState_PowerWave : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Move);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

public class BeastSkillState_StrongFist : BeastSkillPattern
{
    ProjectilePlayer projectilePlayer;

    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}
#endif

public class BeastSkillState_BoneRain : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            Vector3 targetPos = owner.TargetWreck != null ? owner.TargetWreck.transform.position : contactPos;

            ProjectileAttr attr = getProjectileAttr(targetPos);

            if (owner.TargetWreck != null)
            {
                contactPos = targetPos;
                contactPos.y += 2.7f;
            }

            shootProjectile(attr, contactPos);
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

public class BeastSkillState_FireMissile : BeastSkillPattern
{
    ProjectilePlayer projectilePlayer;

    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

#if LEGACY_SKILL_STATES
public class BeastSkillState_LaserBeam : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            Vector3 targetPos = owner.TargetWreck.transform.position;

            ProjectileAttr attr = getProjectileAttr(targetPos);

            contactPos.y = GameHost.BattleLaneHandler[2].y;
            shootProjectile(attr, contactPos);
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

public class BeastSkillState_PrickleRise : BeastSkillPattern
{
    ProjectilePlayer projectilePlayer;

    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            Vector3 targetPos = owner.TargetWreck.transform.position;

            ProjectileAttr attr = getProjectileAttr(targetPos);

            if (owner.TargetWreck != null)
            {
                contactPos = targetPos;
                contactPos.y += 2.7f;
            }

            shootProjectile(attr, contactPos);
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}

public class BeastSkillState_PrickleDrop : BeastSkillPattern
{
    ProjectilePlayer projectilePlayer;

    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            Vector3 targetPos = owner.TargetWreck.transform.position;

            ProjectileAttr attr = getProjectileAttr(targetPos);

            contactPos.y = GameHost.BattleLaneHandler[2].y;
            shootProjectile(attr, contactPos);
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}
#endif
public class BeastSkillState_BatCyclone : BeastSkillPattern
{
    ProjectilePlayer projectilePlayer;

    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            Vector3 targetPos = owner.TargetWreck.transform.position;

            ProjectileAttr attr = getProjectileAttr(targetPos);

            contactPos.y = GameHost.BattleLaneHandler[2].y;
            shootProjectile(attr, contactPos);
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}
#if LEGACY_SKILL_STATES
public class BeastSkillState_TurtlePrickle : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}
#endif
public class BeastSkillState_BuckshotMissile : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            Vector3 targetPos = owner.TargetWreck.transform.position;

            ProjectileAttr attr = getProjectileAttr(targetPos);

            shootProjectile(attr, contactPos);
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}
public class BeastSkillState_BeamRain : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    protected override void setOnShootSkill()
    {
        owner.OnShootSkill = (Vector3 contactPos) =>
        {
            playSkillActiveSFX(eSFX_Priority.Normal);

            Vector3 targetPos = owner.TargetWreck != null ? owner.TargetWreck.transform.position : contactPos;

            ProjectileAttr attr = getProjectileAttr(targetPos);

            if (owner.TargetWreck != null)
            {
                contactPos = targetPos;
                contactPos.y += 2.7f;
            }

            shootProjectile(attr, contactPos);
        };
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}
#if LEGACY_SKILL_STATES
public class BeastSkillState_GatlingGun : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}
public class BeastSkillState_Slash : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}
public class BeastSkillState_ThunderRadiation : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}
public class BeastSkillState_SwordFlapping : BeastSkillPattern
{
    public override void EnterAction()
    {
        setSkillFinishCallBacks();
        setOnShootSkill();
        setOnFinishSkillAnimation(ePawnState.Battle_Attack);

        owner.SetAnimatorBySkill();
    }

    public override void DoingAction()
    { }

    public override void ExitAction()
    { }
}
#endif

/*
 * Runs the destroying sequence for BossUnderConstructB. Entry starts the death animation, plays
 * the explosion sound and effect, sets a sink target 14 units below the pivot, and bursts every
 * sub-troop. Each Doing lowers the pivot faster and faster. At the target, it rolls reward drops,
 * shows the debris, sets DeathEnd and switches to Battle_Death.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BossStateBattle_UnderConstructB_Destroying : FSMState
{
    private Wreck wreck;
    private BossUnderConstructB bossUnderConstructB;

    private float crumbleTargetY;
    private float crumbleSpeed = 0.05f;
    private float crumbleAccel = 0.1f;

    public BossStateBattle_UnderConstructB_Destroying(Pawn _owner)
    {
        owner = _owner;
        wreck = _owner as Wreck;
        bossUnderConstructB = _owner as BossUnderConstructB;
    }

    public override void Enter()
    {
        wreck.SetAnimatorByDeath(true);

        playDestroySFX();
        playDestroyExplosionFX();

        setCrumbleValues();
        attemptDestoryAroundTroops();
    }

    public override void Doing()
    {
        if (wreck.PivotTrans.position.y > crumbleTargetY)
        {
            Vector3 pos = wreck.PivotTrans.position;
            // Speed starts at 2 and accel grows by 5 per second, so the fall keeps speeding up.
            // For example, at 60 fps the first frame drops about 2.0017/60 ≈ 0.033 units.
            crumbleSpeed += Time.deltaTime * crumbleAccel;
            pos.y -= Time.deltaTime * crumbleSpeed;
            wreck.PivotTrans.position = pos;

            crumbleAccel += Time.deltaTime * 5f;
        }
        else
        {
            WreckBreakDropRewards();

            wreck.DebrisObj.SetActive(true);
            wreck.Animator.SetBool("DeathEnd", true);
            wreck.SetCurrentState(ePawnState.Battle_Death);
        }
    }

    public override void Exit()
    {
    }

    #region Private 멤버 함수

    /// <summary>
    /// Each reward kind rolls separately against its own chance, so any mix of kinds may drop; a
    /// chance of 0 never drops.
    /// </summary>
    private void WreckBreakDropRewards()
    {
        WreckStatus stat = wreck.Stat;
        if (UnityEngine.Random.value < stat.DropChanceGold)
        {
            requestDropGold(stat);
        }

        if (UnityEngine.Random.value < stat.DropChanceMeat)
        {
            requestDropMeat(stat);
        }

        if (UnityEngine.Random.value < stat.DropChanceCandy)
        {
            requestDropCandy(stat);
        }
    }

    private void playDestroySFX()
    {
        string strSoundName = "Boss_exp";
        App.Instance.Sound.Fx.Play(eSFX_Priority.Normal, strSoundName, 0.0f);

    }

    private void playDestroyExplosionFX()
    {
        FXElements fxElements = App.Instance.FXElements;
        Vector3 position = wreck.transform.position;
        GameHost.PlayFX(fxElements.BossDeathExpFX.gameObject, position);
    }

    private void setCrumbleValues()
    {
        // Doing grows speed and accel, so they are reset on every entry before the sinking starts.
        crumbleTargetY = wreck.PivotTrans.position.y - 14f;
        crumbleSpeed = 2f;
        crumbleAccel = 0.1f;
    }

    private void attemptDestoryAroundTroops()
    {
        List<Troop> subTroops = bossUnderConstructB.BossSubTroops;
        for (int i = 0; i < subTroops.Count; i++)
        {
            Troop subTroop = subTroops[i];
            // Each sub-troop gets an explosion effect with an empty callback and is burst here;
            // the list is cleared later by DestorySubTroops.
            subTroop.PlayTroopExplosionFX(delegate() { });
            subTroop.BurstWithoutGenerator();
        }
    }

    private void requestDropGold(WreckStatus stat)
    {
        // The integer Range excludes its max, so 6 to 10 coins are created. Gold is split with
        // integer division and a floor of 1: for example, 25 gold over 6 coins gives 4 each, and 3
        // over 8 gives 1 each.
        int goldCreateCount = UnityEngine.Random.Range(6, 11);
        long totalGoldForOne = stat.DropGold / goldCreateCount;
        totalGoldForOne = totalGoldForOne != 0 ? totalGoldForOne : 1;

        for (int i = 0; i < goldCreateCount; i++)
        {
            Vector3 spawnPos = owner.transform.position;
            spawnPos.y += 2f + UnityEngine.Random.value * 4f;
            GameHost.RequestGoldDrop(spawnPos, totalGoldForOne, 1, 1, false);
        }
    }

    private void requestDropMeat(WreckStatus stat)
    {
        // About 90% of the time this creates 5 to 15 pieces, and otherwise exactly 25, each worth
        // 10.
        int meatCreateCount = (UnityEngine.Random.value > 0.1f) ? UnityEngine.Random.Range(5, 16) : 25;
        for (int i = 0; i < meatCreateCount; i++)
        {
            int unitDropValue = 10;
            Vector3 spawnPos = owner.transform.position;
            spawnPos.y += 2f + UnityEngine.Random.value * 4f;
            GameHost.RequestMeatDrop(spawnPos, unitDropValue);
        }
    }

    private void requestDropCandy(WreckStatus stat)
    {
        int candyCreateCount = UnityEngine.Random.Range(1, 6);
        for (int i = 0; i < candyCreateCount; i++)
        {
            int unitDropValue = 1;
            Vector3 spawnPos = owner.transform.position;
            spawnPos.y += 2f + UnityEngine.Random.value * 4f;
            GameHost.RequestCandyDrop(spawnPos, unitDropValue);
        }
    }

    #endregion
}

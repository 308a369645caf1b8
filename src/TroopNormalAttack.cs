/*
 * Runs a troop's normal volley as a coroutine, one shot per OneTimeAttackCount. Each shot checks
 * that it may attack, nudges the troop, plays the sound and muzzle FX, and starts a trail FX. One
 * frame later it rolls for a hit: a hit damages the closest beast in range, while a miss picks a
 * random point ahead and explodes there. The trail is then moved to that point before the troop
 * settles back.
 */
using UnityEngine;
using System.Collections;
using System;
public class TroopNormalAttack : ITroopAttack
{
    private int oneTimeAttackCnt;
    private Troop troop;
    private Transform fireSpawn;
    private Action<bool> reboundTroop;
    private Action<FXDeactiveSelf> locusSortingOrder;

    public TroopNormalAttack(Troop _troop, int _oneTimeAttackCnt, Transform _fireSpawn, Action<bool> _reboundTroop, Action<FXDeactiveSelf> _locusSortingOrder)
    {
        this.troop = _troop;
        this.oneTimeAttackCnt = _oneTimeAttackCnt;
        this.fireSpawn = _fireSpawn;
        this.reboundTroop = _reboundTroop;
        this.locusSortingOrder = _locusSortingOrder;
    }

    /// <summary>
    /// *** OneTimeAttackCount 횟수만큼 노말 공격을 실행하는 함수 ***
    /// 총을 쏘며 한타이밍에 다수로 나가는 옛날 총알처럼 돌면서 사거리 바운딩 안에 있는 대상 공격  
    /// </summary>
    public IEnumerator ExecuteAttack()
    {
        for (int i = 0; i < this.oneTimeAttackCnt; i++)
        {
            // The check runs before every shot, so a volley ends early once no attack is allowed.
            if (GameHost.AttemptAttackToBeast(this.troop) == false)
                yield break;

            reboundTroop(true);

            troop.PlayShootSound();

            Vector2 hitPos = Vector2.zero;
            FXDeactiveSelf shootFx = playShootFX();
            flipShootFXByDir(shootFx);

            FXDeactiveSelf locusFx = playShootLocusFX();
            locusSortingOrder(locusFx);

            yield return null;

            if (GameHost.IsHitSuccessByTroop())
                hitPos = sendDamageToBeast();
            else
            {
                hitPos = getRandomEmptySpace();
                playExplosionFXToEmptySpace(hitPos);
            }

            moveLocusFXToHitPos(locusFx, hitPos);

            yield return null;

            reboundTroop(false);

            // The trail stops one frame after it reaches the hit point, and 0.1 seconds pass
            // before the next shot.
            locusFx.Stop();
            yield return new WaitForSeconds(0.1f);
        }
    }

    #region CalledByRoutine
    private FXDeactiveSelf playShootFX()
    {
        FXDeactiveSelf effect = null;
        if (this.troop.IsGroundRole)
            effect = GameHost.Troop_GroundShootFXPool.PopObj(fireSpawn.position);
        else
            effect = GameHost.Troop_FlyShootFXPool.PopObj(fireSpawn.position);

        return effect;
    }
    private void flipShootFXByDir(FXDeactiveSelf shootFX)
    {
        Vector3 shootFXScale = shootFX.transform.localScale;
        // Sets the x scale to the facing's x, for example -1 for Vector3.left, which also sets its
        // size to that magnitude.
        shootFXScale.x = troop.FaceDir.x;
        shootFX.transform.localScale = shootFXScale;
    }
    private FXDeactiveSelf playShootLocusFX()
    {
        FXDeactiveSelf effect = GameHost.TroopFireLocusFXPool.PopObj(this.fireSpawn.position);
        return effect;
    }
    /// <summary>
    /// 빈 공간을 찾아서 그 공간의 벡터를 뽑아낸다.
    /// </summary>
    private Vector3 getRandomEmptySpace()
    {
        float height = 0;
        float distance = 0;
        if (this.troop.IsGroundRole)   //땅에 있는 병정
        {
            height = UnityEngine.Random.Range(6f, 9f);
            distance = UnityEngine.Random.Range(5f, 13f);
        }
        else                    //공중에 있는 병정
        {
            height = UnityEngine.Random.Range(-2.5f, 0f);
            distance = UnityEngine.Random.Range(10, 18f);
        }

        // Miss points lie in front of the troop: a fire point of (20, 4) for a ground troop with
        // distance 8, height 7 and facing left gives (12, 11), with z at 0.
        float dir = this.troop.FaceDir.x; // 왼쪽으로 가는 것

        Vector3 emptySpace = new Vector3(this.fireSpawn.position.x + (distance * dir), this.fireSpawn.position.y + height);
        return emptySpace;
    }
    /// <summary>
    /// 타격 공식에 따라, 타격되었다면 그 대상에게 데미지를 전송 후 리턴.
    /// </summary>
    private Vector2 sendDamageToBeast()  
    {
        // Each hit carries the troop's full power, while missiles split theirs.
        float power = this.troop.Stat.Power;
        RangeXInfo rangeInfo;
        // Ground troops always use the span to their left; flying troops use the span on the side
        // they face.
        if (this.troop.IsGroundRole)
            rangeInfo = this.troop.Attr.LeftAttackRange;
        else
            rangeInfo = this.troop.Attr.AttackRangeByLookAt;

        return GameHost.SendDamageToClosestAnyRoleBeast(rangeInfo, power);
    }
    private void playExplosionFXToEmptySpace(Vector3 emptySpace)
    {
        GameHost.TroopMissileShootFXPool.PopObj(emptySpace);
    }
    private void moveLocusFXToHitPos(FXDeactiveSelf locusFX, Vector3 hitPos)
    {
        locusFX.transform.position = hitPos;
    }
    #endregion
}

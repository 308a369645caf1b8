/*
 * Drives the tower boss's six launchers. Each launcher is described by a LaunchInfo built once in
 * Initialize. First- and second-floor launchers fire a single traced shot when they detect a
 * target: either a hit-roll succeeds and damages a beast, or the trace goes to a random empty spot
 * with an explosion. Third-floor launchers fire a burst of physics missiles without checking for
 * targets. Both coroutines read launchInfos, so Initialize must run first. They use the shared
 * effect pools from GameHost.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossParkingTowerAttack
{
    private DeactiveFXPool normalShootFXPool;
    private DeactiveFXPool normalShootLocusFXPool;
    private DeactiveFXPool missileShootFXPool;

    /// <summary>
    /// Keyed by launcher type. Built once in Initialize and read by both fire coroutines.
    /// </summary>
    private Dictionary<eBossParkingTowerLauncher, LaunchInfo> launchInfos;

    public BossParkingTowerAttack()
    {

    }

    public void Initialize(BossFireSpawn bossFireSpawn, float bossAttackDetectDist, float bossAttackPower)
    {
        normalShootFXPool = GameHost.Troop_GroundShootFXPool;
        normalShootLocusFXPool = GameHost.TroopFireLocusFXPool;
        missileShootFXPool = GameHost.TroopMissileShootFXPool;

        launchInfos = new Dictionary<eBossParkingTowerLauncher, LaunchInfo>(bossFireSpawn.BindFireSpawns.Count);
        // Creates one entry per enum value and uses the value's integer as the index into the fire
        // spawns, so spawn points must exist at every such index.
        foreach (eBossParkingTowerLauncher launchType in Enum.GetValues(typeof(eBossParkingTowerLauncher)))
        {
            int spawnIndex = (int)launchType;
            LaunchInfo info = new LaunchInfo(launchType, bossFireSpawn[spawnIndex], bossAttackDetectDist, bossAttackPower);
            launchInfos.Add(launchType, info);
        }
    }

    /// <summary>
    /// Expects a first- or second-floor launcher, because third-floor entries have null FindBeast
    /// and SendDamageToBeast. If no beast is in range, the launcher does nothing after its 0.1–0.7
    /// s delay.
    /// </summary>
    public IEnumerator FirstAndSecondFloorFire(eBossParkingTowerLauncher floorLauncher)
    {
        const float MIN_DELAY_TIME = 0.1f;
        const float MAX_DELAY_TIME = 0.7f;

        yield return randomDelayTime(MIN_DELAY_TIME, MAX_DELAY_TIME);

        LaunchInfo launchInfo = launchInfos[floorLauncher];
        bool foundBeast = launchInfo.FindBeast(launchInfo.Range);
        if (foundBeast)
        {
            FXDeactiveSelf locusFX = playNormalShootAndLocusFX(launchInfo.FireSpawnPos);
            playFirstAndSecondFloorSFX();

            // Waits one frame between spawning the shoot effects and resolving the hit, then
            // another before stopping the trace.
            yield return null;

            Vector2 hitPos = Vector2.zero;
            if (GameHost.IsHitSuccessByTroop())
            {
                hitPos = launchInfo.SendDamageToBeast(launchInfo.Range, launchInfo.Power);
            }
            else
            {
                // On a missed roll the shot still travels visibly: the trace goes to a random
                // point and an explosion plays there.
                hitPos = getRandomEmptySpace(launchInfo);
                playExplosionFXToEmptySpace(hitPos);
            }

            moveLocusFXToHitPos(locusFX, hitPos);

            yield return null;

            locusFX.Stop();
            // Keeps the coroutine alive for 0.1 s after the trace stops. Nothing follows it.
            yield return new WaitForSeconds(0.1f);
        }
    }

    private FXDeactiveSelf playNormalShootAndLocusFX(Vector3 spawnPos)
    {
        normalShootFXPool.PopObj(spawnPos);
        FXDeactiveSelf locusFX = normalShootLocusFXPool.PopObj(spawnPos);
        return locusFX;
    }

    private void playFirstAndSecondFloorSFX()
    {
        // The int overload of Random.Range excludes its maximum, so this picks variant 1, 2 or 3.
        string sfxKey = "Boss_400_Skill1_0" + UnityEngine.Random.Range(1, 4);
        GameHost.PlaySFX(eSFX_Priority.Normal, sfxKey);
    }

    /// <summary>
    /// Picks a point 5–13 units left of and 6–9 units above the launcher. For example, spawn (20,
    /// 3) with offsets 8 and 7 gives (12, 10, 0).
    /// </summary>
    private Vector3 getRandomEmptySpace(LaunchInfo launchInfo)
    {
        const float MIN_X_OFFSET = 5f;
        const float MAX_X_OFFSET = 13f;
        const float MIN_Y_OFFSET = 6f;
        const float MAX_Y_OFFSET = 9f;

        float xOffset = UnityEngine.Random.Range(MIN_X_OFFSET, MAX_X_OFFSET);
        float yOffset = UnityEngine.Random.Range(MIN_Y_OFFSET, MAX_Y_OFFSET);

        Vector3 randomEmptySpace;
        Vector3 pos = launchInfo.FireSpawnPos;
        randomEmptySpace = new Vector3(pos.x + (xOffset * -1f), launchInfo.FireSpawnPos.y + yOffset);
        return randomEmptySpace;
    }

    private void playExplosionFXToEmptySpace(Vector3 emptySpace)
    {
        missileShootFXPool.PopObj(emptySpace);
    }

    private void moveLocusFXToHitPos(FXDeactiveSelf locusFX, Vector3 hitPos)
    {
        locusFX.transform.position = hitPos;
    }

    private IEnumerator randomDelayTime(float min, float max)
    {
        float randomTime = UnityEngine.Random.Range(min, max);
        yield return new WaitForSeconds(randomTime);
    }

    /// <summary>
    /// Fires OneTimeAttackCount missiles 0.1 s apart after a 0.5–1 s delay, with no target check. A
    /// third-floor launcher fires 6 missiles.
    /// </summary>
    public IEnumerator ThirdFloorFire(eBossParkingTowerLauncher floorLauncher)
    {
        const float MIN_DELAY_TIME = 0.5f;
        const float MAX_DELAY_TIME = 1f;

        yield return randomDelayTime(MIN_DELAY_TIME, MAX_DELAY_TIME);

        LaunchInfo launchInfo = launchInfos[floorLauncher];

        playShootExpFX(launchInfo);
        playMissileLauncherShootSFX();

        for (int i = 0; i < launchInfo.OneTimeAttackCount; ++i)
        {
            shootMissile(launchInfo);
            yield return new WaitForSeconds(0.1f);
        }

        yield return null;
    }

    private void playMissileLauncherShootSFX()
    {
        string sfxKey = "Boss_400_Skill2_0" + UnityEngine.Random.Range(1, 4);
        // Plays through the sound system directly rather than GameHost.PlaySFX, with a delay of 0
        // and looping off.
        App.Instance.Sound.Fx.Play(eSFX_Priority.Normal, sfxKey, 0f, false);
    }

    private void playShootExpFX(LaunchInfo launchInfo)
    {
        GameHost.Troop_GroundShootFXPool.PopObj(launchInfo.FireSpawnPos);
    }

    private void shootMissile(LaunchInfo launchInfo)
    {
        const float MIN_FORCE = 7f;
        const float MAX_FORCE = 12f;
        const float MIN_Y = 0.5f;
        const float MAX_Y = 0.9f;
        const float X = -1f;
        const float MIN_SPREAD = 0f;
        const float MAX_SPREAD = 0.5f;

        float force = UnityEngine.Random.Range(MIN_FORCE, MAX_FORCE);
        float y = UnityEngine.Random.Range(MIN_Y, MAX_Y);

        // Each missile gets the per-missile power from its launcher and random flight values. The
        // direction is (-1, 0.5–0.9), so missiles always head left and upward.
        ProjectileAttr launcherMissileInfo = GameHost.GameDB.GetProjectileAttr(eProjectileType.Troop_Missile, null);
        launcherMissileInfo.AffectAmount = launchInfo.Power;
        launcherMissileInfo.Force = force;
        launcherMissileInfo.Spread = UnityEngine.Random.Range(MIN_SPREAD, MAX_SPREAD);
        launcherMissileInfo.FireDir = new Vector2(X, y);
        GameHost.Troop_MissileProjectilePool.PopObj(launchInfo.FireSpawnPos, launcherMissileInfo);
    }

    /// <summary>
    /// Per-launcher snapshot of position, range, power and target-handling delegates, fixed at
    /// construction.
    /// </summary>
    private class LaunchInfo
    {
        private readonly int LAUNCHER_COUNT = 6;
        private readonly int MISSILE_SHOOT_COUNT = 6;

        public LaunchInfo(eBossParkingTowerLauncher launcherType, Vector3 pos, float detectDist, float bossAttackAmount)
        {
            FireSpawnPos = pos;
            DetectDist = detectDist;

            Range = RangeCreator.GetRangeX(eRangePivot.Left, FireSpawnPos.x, DetectDist, null);
            // Splits boss power evenly over six launchers. For example, 180 gives 30 per launcher.
            Power = bossAttackAmount / (float)LAUNCHER_COUNT;
            OneTimeAttackCount = 1;

            if (launcherType == eBossParkingTowerLauncher.FirstFloor1 ||
                launcherType == eBossParkingTowerLauncher.FirstFloor2)
            {
                // First-floor launchers consider only ground beasts, both when detecting and when
                // damaging.
                FindBeast = GameHost.IsFoundClosestGroundBeastInRange;
                SendDamageToBeast = GameHost.SendDamageToClosestGroundBeast;
            }
            else if (launcherType == eBossParkingTowerLauncher.SecondFloor1 ||
                     launcherType == eBossParkingTowerLauncher.SecondFloor2)
            {
                // Second-floor launchers detect the closest beast of any kind but damage a random
                // one.
                FindBeast = GameHost.IsFoundClosestBeastInRange;
                SendDamageToBeast = GameHost.SendDamageToRandomBeast;
            }
            else
            {
                FindBeast = null;
                SendDamageToBeast = null;

                // Third-floor launchers split their share again across six missiles. For example,
                // 30 becomes 5 per missile, so a full burst still totals 30.
                Power /= (float)MISSILE_SHOOT_COUNT;
                OneTimeAttackCount = MISSILE_SHOOT_COUNT;
            }
        }

        public Vector3 FireSpawnPos { get; private set; }
        public float DetectDist { get; private set; }
        public RangeXInfo Range { get; private set; }
        public float Power { get; private set; }
        public Func<RangeXInfo, bool> FindBeast { get; private set; }
        public Func<RangeXInfo, float, Vector2> SendDamageToBeast { get; private set; }
        public int OneTimeAttackCount { get; private set; }
    }
}

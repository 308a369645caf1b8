/*
 * Describes each kind of projectile as a bundle of references: the move, judge and perform
 * behavior objects, the ProjectilePlayer prefab to spawn, optional launch and end effect
 * GameObjects, and candidate sound names. The abstract base holds these fields and offers copying,
 * a random sound pick and stopping of all three behaviors. Each concrete class fills prefab and
 * effects in its constructor from App.Instance.ProjectilePlayerElements and
 * App.Instance.FXElements. Beast classes can then retarget prefab and sounds by beast ID, and many
 * skill classes override ChangeProjectilePrefabByBeastId to switch between two prefab and
 * hit-effect pairs. The constructors that fill prefabs read App.Instance, so it must exist before
 * they run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>子彈資料基類</summary>
public abstract class ProjectileRes
{
    /// <summary>飛行行為</summary>
    public ProjectileMove OnMove;

    /// <summary>判斷行為</summary>
    public ProjectileJudge OnJudge;

    /// <summary>攻擊行為</summary>
    public ProjectilePerform OnPerform;

    /// <summary>子彈預置物件</summary>
    public ProjectilePlayer ProjectilePrefab;

    /// <summary>子彈發射時的特效預置物件</summary>
    public GameObject ActiveFXPrefab;

    /// <summary>子彈結束時的特效預置物件</summary>
    public GameObject EndPerformFXPrefab;

    /// <summary>音效檔名（可多）</summary>
    public List<string> SoundFileNames;

    /// <summary>建構子</summary>
    public ProjectileRes()
    {
        // Every field starts null and a subclass overwrites only what it needs; the skill classes
        // never set SoundFileNames, so it stays null for them and RandomSoundFileName then returns
        // string.Empty.
        this.OnMove = null;
        this.OnJudge = null;
        this.OnPerform = null;
        this.ActiveFXPrefab = null;
        this.ProjectilePrefab = null;
        this.EndPerformFXPrefab = null;
        this.SoundFileNames = null;
    }

    /// <summary>建構子2</summary>
    public ProjectileRes(ProjectileRes resInfo)
    {
        // Copies references only: the new object shares resInfo's behavior objects, prefabs and
        // the very same SoundFileNames list, so a later Add on that list through either object
        // shows in both. resInfo must be non-null because each line reads one of its fields.
        this.OnMove = resInfo.OnMove;
        this.OnJudge = resInfo.OnJudge;
        this.OnPerform = resInfo.OnPerform;
        this.ActiveFXPrefab = resInfo.ActiveFXPrefab;
        this.ProjectilePrefab = resInfo.ProjectilePrefab;
        this.EndPerformFXPrefab = resInfo.EndPerformFXPrefab;
        this.SoundFileNames = resInfo.SoundFileNames;
    }

    /// <summary>隨機挑選一個音效</summary>
    public string RandomSoundFileName
    {
        // Computed anew on each read, so two reads on the same object can return different names.
        get
        {
            // A null list yields string.Empty. A non-null list needs at least one entry, since
            // with Count 0 there is no element for the index below.
            if (this.SoundFileNames == null) return string.Empty;

            // Unity's integer Random.Range excludes its upper bound: with three names, Count is 3
            // and number is 0, 1 or 2, each equally likely.
            int number = UnityEngine.Random.Range(0, this.SoundFileNames.Count);
            // The constructors of the beast subtypes and boss classes store a single string.Empty,
            // so there Range(0, 1) always gives 0 and the result is string.Empty until
            // SetSoundFileNameByBeastID puts in real names.
            return this.SoundFileNames[number];
        }
    }

    /// <summary> 依獸ID置換子彈預置物件（很多獸共用子彈時，首筆行為模式會跑掉，故將初始化拆出來） </summary>
    public virtual void ChangeProjectilePrefabByBeastId(int beastID) { }

    /// <summary> 複製一份（每顆子彈各自持有行為元件） </summary>
    public ProjectileRes Clone()
    {
        // MemberwiseClone keeps the runtime type, so cloning a ProjectileRes_Skill_Cyclone yields
        // another ProjectileRes_Skill_Cyclone. It is a shallow copy: OnMove, OnJudge, OnPerform
        // and SoundFileNames in the clone point at the same objects as in the source until the
        // clone's fields are reassigned.
        return (ProjectileRes)this.MemberwiseClone();
    }

    /// <summary> 停止所有行為 </summary>
    public void StopAllBehaviors()
    {
        // Needs all three behavior fields assigned; the constructors shown leave them null, and a
        // null one throws here, so the stops listed after it would not run. The order is move,
        // then judge, then perform.
        this.OnMove.AllStop();
        this.OnJudge.AllStop();
        this.OnPerform.AllStop();
    }
}

/// <summary>子彈資料 - 各種獸</summary>
public class ProjectileRes_Beast : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Beast()
        : base()
	{
    }

    /// <summary>依獸ID設置子彈打到敵軍時所發出的音效</summary>
    public void SetSoundFileNameByBeastID(int beastID)
    {
        // Replaces the list reference, not its contents, with the one GameHost.BeastSound returns
        // for this ID. The constructor's single-empty-string list is dropped, and if the returned
        // value is null, RandomSoundFileName falls back to string.Empty.
        this.SoundFileNames = GameHost.BeastSound.GetNormalAttackHitSFXName(beastID);
    }

    /// <summary>依獸ID設置子彈</summary>
    public void SetProjectilePrefabByBeastID(int beastID)
    {
        // 從App取得子彈集合
        ProjectilePlayerElements elements = App.Instance.ProjectilePlayerElements;

        // Matches exact IDs against the shared App collection. Most pairs, such as 1000030 and
        // 1000031, share one prefab, but some split: 1000200 gets Long_Laser and 1000201 gets
        // Long_Laser2, while 1000290 gets Long_Laser2 and 1000291 gets Long_Laser, the reverse
        // order.
        switch (beastID)
        {
            // Fly_Poison also serves 1000150 and 1000151, so editing that one prefab affects both
            // pairs.
            case 1000030: // 首里傑尼亞(青)
            case 1000031: // 首里傑尼亞(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Fly_Poison;
                break;

            case 1000040: // 波波博士(青)
            case 1000041: // 波波博士(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Long_Fire;
                break;

            // Fly_Energy is shared with 1000120 and 1000121.
            case 1000060: // 迅迅龍(青)
            case 1000061: // 迅迅龍(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Fly_Energy;
                break;

            // Long_Normal also goes to 1000160/1000161 and 1000260/1000261. It is also the default
            // that ProjectileRes_Beast_Long sets, so on that class these cases leave the prefab as
            // it was.
            case 1000080: // 阿斯拉魯(青)
            case 1000081: // 阿斯拉魯(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Long_Normal;
                break;

            case 1000110: // 荊棘哥吉拉(青)
            case 1000111: // 荊棘哥吉拉(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Long_Wind;
                break;

            case 1000120: // 鐵甲凱賽爾(青)
            case 1000121: // 鐵甲凱賽爾(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Fly_Energy;
                break;

            case 1000150: // 固拉堡(青)
            case 1000151: // 固拉堡(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Fly_Poison;
                break;

            case 1000160: // 白骨王(青)
            case 1000161: // 白骨王(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Long_Normal;
                break;

            // Fly_Fire is picked for three pairs: this one, 1000240/1000241 and 1000270/1000271.
            case 1000190: // 異形魯斯(青)
            case 1000191: // 異形魯斯(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Fly_Fire;
                break;

            case 1000200: // 金星迦尼加(青)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Long_Laser;
                break;

            case 1000201: // 金星迦尼加(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Long_Laser2;
                break;

            case 1000230: // 五頭龍(青)
            case 1000231: // 五頭龍(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Long_Energy;
                break;

            case 1000240: // 哥魔拉(青)
            case 1000241: // 哥魔拉(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Fly_Fire;
                break;

            case 1000260: // 蓋沙拉(青)
            case 1000261: // 蓋沙拉(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Long_Normal;
                break;

            case 1000270: // 魔王獸(青)
            case 1000271: // 魔王獸(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Fly_Fire;
                break;

            case 1000290: // 德雷王(青)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Long_Laser2;
                break;

            case 1000291: // 德雷王(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Long_Laser;
                break;

            // This is the prefab that ProjectileRes_Beast_TankerAndClose_GodSeries already sets by
            // default, so on that class the case changes nothing, while on the other beast classes
            // it replaces their default.
            case 1000310: // 奧特拳頭(青)
            case 1000311: // 奧特拳頭(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_TankerAndClose_GodSeries;
                break;

            // As with the laser pairs, the two IDs here get different prefabs, Fly_Planet and
            // Fly_Planet2.
            case 1000330: // 哥吉茲(青)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Fly_Planet;
                break;

            case 1000331: // 哥吉茲(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Fly_Planet2;
                break;

            // Long_Laser3 is used only by this pair.
            case 1000340: // 魔王獸·重生(青)
            case 1000341: // 魔王獸·重生(灣)
                this.ProjectilePrefab = elements.ProjectilePlayer_Beast_Long_Laser3;
                break;

            // An unlisted ID leaves ProjectilePrefab as the constructor or an earlier call set it;
            // for example, ProjectileRes_Beast_Fly given 1000020 keeps Beast_Fly_Normal.
            default:
                break;
        }
    }
}

/// <summary>子彈資料 - 獸 - 飛行型</summary>
public class ProjectileRes_Beast_Fly : ProjectileRes_Beast
{
    /// <summary>建構子</summary>
    public ProjectileRes_Beast_Fly()
        : base()
    {
        // Both element collections come from the App singleton, which must already be set up when
        // this constructor runs.
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設獸的子彈
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Beast_Fly_Normal;

        // 發射特效
        this.ActiveFXPrefab = null;

        // 結束時的特效
        this.EndPerformFXPrefab = null;

        // A one-entry list holding string.Empty, so RandomSoundFileName has an element to pick and
        // returns string.Empty until SetSoundFileNameByBeastID swaps in names for a specific
        // beast.
        this.SoundFileNames = new List<string>() { string.Empty };
    }
}

/// <summary>子彈資料 - 獸 - 長距型</summary>
public class ProjectileRes_Beast_Long : ProjectileRes_Beast
{
    /// <summary>建構子</summary>
    public ProjectileRes_Beast_Long()
        : base()
    {
        // Same setup as the fly type apart from the default prefab, Beast_Long_Normal.
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設獸的子彈
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Beast_Long_Normal;

        // 發射特效
        this.ActiveFXPrefab = null;

        // 結束時的特效
        this.EndPerformFXPrefab = null;

        this.SoundFileNames = new List<string>() { string.Empty };
    }
}

/// <summary>子彈資料 - 獸 - 機械大怪獸吐息</summary>
public class ProjectileRes_Beast_MechaKaijuBreath : ProjectileRes_Beast
{
    /// <summary>建構子</summary>
    public ProjectileRes_Beast_MechaKaijuBreath()
        : base()
    {
        // The default prefab is Beast_MechaKaijuBreath. No ID in SetProjectilePrefabByBeastID maps
        // to it, so calling that method either keeps it or replaces it with a different prefab.
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設獸的子彈
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Beast_MechaKaijuBreath;

        // 發射特效
        this.ActiveFXPrefab = null;

        // 結束時的特效
        this.EndPerformFXPrefab = null;

        this.SoundFileNames = new List<string>() { string.Empty };
    }
}

/// <summary>子彈資料 - 獸 - 戰車型&近戰型</summary>
public class ProjectileRes_Beast_TankerAndClose : ProjectileRes_Beast
{
    /// <summary>建構子</summary>
    public ProjectileRes_Beast_TankerAndClose() 
        : base()
    {
        // The default here is Beast_TankerAndClose. Among the ID cases, only 1000310/1000311 map
        // to a TankerAndClose prefab, and that is the GodSeries variant.
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設獸的子彈
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Beast_TankerAndClose;

        // 發射特效
        this.ActiveFXPrefab = null;

        // 結束時的特效
        this.EndPerformFXPrefab = null;

        this.SoundFileNames = new List<string>() { string.Empty };
    }
}

/// <summary>子彈資料 - 獸 - (戰車型)&(近戰型)-奧特系列</summary>
public class ProjectileRes_Beast_TankerAndClose_GodSeries : ProjectileRes_Beast
{
    /// <summary>建構子</summary>
    public ProjectileRes_Beast_TankerAndClose_GodSeries() : base()
    {
        // Differs from ProjectileRes_Beast_TankerAndClose only by its default prefab,
        // Beast_TankerAndClose_GodSeries.
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設獸的子彈
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Beast_TankerAndClose_GodSeries;

        // 發射特效
        this.ActiveFXPrefab = null;

        // 結束時的特效
        this.EndPerformFXPrefab = null;

        this.SoundFileNames = new List<string>() { string.Empty };
    }
}

/// <summary>子彈資料 - 敵軍首領 - Missile Lv1</summary>
public class ProjectileRes_BossGeneral_Missile : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_BossGeneral_Missile() : base()
    {
        // Boss classes derive from ProjectileRes directly, so they lack the beast ID setters. The
        // inherited ChangeProjectilePrefabByBeastId does nothing, and the prefab stays
        // Boss_General_Missile.
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 子彈
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Boss_General_Missile;

        // 發射特效
        this.ActiveFXPrefab = null;

        // 結束時的特效
        this.EndPerformFXPrefab = null;

        // As in the beast classes, a single string.Empty keeps RandomSoundFileName returning
        // string.Empty.
        this.SoundFileNames = new List<string>() { string.Empty };
    }
}

/// <summary>子彈資料 - 敵軍首領 - Missile Back</summary>
public class ProjectileRes_BossGeneral_Missile_Back : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_BossGeneral_Missile_Back() : base()
    {
        // Same as the Missile boss class except for the Boss_General_Missile_Back prefab.
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 子彈
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Boss_General_Missile_Back;

        // 發射特效
        this.ActiveFXPrefab = null;

        // 結束時的特效
        this.EndPerformFXPrefab = null;

        this.SoundFileNames = new List<string>() { string.Empty };
    }
}

/// <summary>子彈資料 - 技能(コウモーリサイクロン)</summary>
public class ProjectileRes_Skill_BatCyclone : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_BatCyclone() : base()
    {
        // Skill classes set no sounds, so SoundFileNames stays null from the base constructor.
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設
        this.ActiveFXPrefab = null;
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_BatCyclone;
        // The end effect is stored as the GameObject of the FX element, so
        // BeastSkillBatCycloneHitFX must be assigned in FXElements or this read throws.
        this.EndPerformFXPrefab = effectElements.BeastSkillBatCycloneHitFX.gameObject; // 「子彈 特效」(被子彈打到時的特效)
    }

    /// <summary>依獸ID置換子彈</summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // Two independent checks: 1000230 writes back exactly the constructor's prefab and hit
        // effect, 1000231 swaps in the second pair, and any other ID changes nothing. So after a
        // 1000231 call, a call with 1000230 restores the defaults, but a call with an unrelated ID
        // keeps BatCyclone2.
        if (beastId == 1000230)
        {
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_BatCyclone;
            this.EndPerformFXPrefab = effectElements.BeastSkillBatCycloneHitFX.gameObject; // 「子彈 特效」(被子彈打到時的特效)
        }

        if (beastId == 1000231)
        {
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_BatCyclone2;
            this.EndPerformFXPrefab = effectElements.BeastSkillBatCycloneHit2FX.gameObject; // 「子彈 特效」(被子彈打到時的特效)
        }
    }
}

/// <summary>子彈資料 - 技能(ビームレイン)</summary>
public class ProjectileRes_Skill_BeamRain : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_BeamRain() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設
        this.ActiveFXPrefab = null;
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_BeamRain;
        this.EndPerformFXPrefab = effectElements.BeastSkillBeamRainHitFX.gameObject; // 「子彈 特效」(被子彈打到時的特效)
    }

    /// <summary>依獸ID置換子彈</summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 魔王獸(青)
        if (beastId == 1000270)
        {
            // Repeats the constructor defaults, so reusing one object for 1000271 and then 1000270
            // returns it to BeamRain and its first hit effect.
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_BeamRain;
            this.EndPerformFXPrefab = effectElements.BeastSkillBeamRainHitFX.gameObject; // 「子彈 特效」(被子彈打到時的特效)
        }

        // 魔王獸(灣)
        if (beastId == 1000271)
        {
            // Prefab and hit effect are replaced together in each branch, so BeamRain2 never pairs
            // with the first hit effect.
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_BeamRain2;
            this.EndPerformFXPrefab = effectElements.BeastSkillBeamRainHit2FX.gameObject; // 「子彈 特效」(被子彈打到時的特效)
        }
    }
}

/// <summary>子彈資料 - 技能(ボーンレイン)</summary>
public class ProjectileRes_Skill_BoneRain : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_BoneRain() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設
        this.ActiveFXPrefab = null;
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_BoneRain;
        this.EndPerformFXPrefab = effectElements.BeastSkillBoneRainHitFX.gameObject;
    }

    /// <summary>依獸ID置換子彈</summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // Same two-ID pattern for BoneRain: 1000190 keeps the defaults, 1000191 uses BoneRain2
        // with BoneRainHit2FX, and other IDs change nothing.
        if (beastId == 1000190)
        {
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_BoneRain;
            this.EndPerformFXPrefab = effectElements.BeastSkillBoneRainHitFX.gameObject;
        }

        if (beastId == 1000191)
        {
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_BoneRain2;
            this.EndPerformFXPrefab = effectElements.BeastSkillBoneRainHit2FX.gameObject;
        }
    }
}

/// <summary>子彈資料 - 技能(散弾ミサイル)</summary>
public class ProjectileRes_Skill_BuckshotMissile : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_BuckshotMissile() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設值
        this.ActiveFXPrefab = null;
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_BuckShotMissile;
        this.EndPerformFXPrefab = effectElements.BeastSkillBuckshotMissileHitFX.gameObject;
    }

    /// <summary>依獸ID置換子彈</summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 蓋沙拉(青)(B1707100)
        if (beastId == 1000260)
        {
            // This branch matches the constructor values, so on a fresh object only 1000261
            // actually changes anything.
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_BuckShotMissile;
            this.EndPerformFXPrefab = effectElements.BeastSkillBuckshotMissileHitFX.gameObject;
        }
        // 蓋沙拉(灣)
        if (beastId == 1000261)
        {
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_BuckShotMissile2;
            this.EndPerformFXPrefab = effectElements.BeastSkillBuckshotMissileHit2FX.gameObject;
        }
    }
}

/// <summary>子彈資料 - 技能(絨毯爆撃)</summary>
public class ProjectileRes_Skill_CarpetBoming : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_CarpetBoming() : base()
    {
        // ActiveFXPrefab comes from BeastSkillCarpetBombingActiveFX, so that element must be
        // assigned before construction.
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設值
        this.ActiveFXPrefab = effectElements.BeastSkillCarpetBombingActiveFX.gameObject;
        // With no end effect and no override here, ChangeProjectilePrefabByBeastId leaves this
        // class unchanged for every ID.
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_CarpetBoming;
        this.EndPerformFXPrefab = null;
    }
}

/// <summary>子彈資料 - 技能(サイクロン)</summary>
public class ProjectileRes_Skill_Cyclone : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_Cyclone() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設
        this.ActiveFXPrefab = effectElements.BeastSkillCycloneActiveFX.gameObject;
        // Along with CarpetBoming, ElectricWave and SonicBoom, this is one of the four classes
        // here that set a launch effect.
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_Cyclone;
        this.EndPerformFXPrefab = effectElements.BeastSkillCycloneHitFX.gameObject;
    }

    /// <summary>依獸ID置換子彈</summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // Neither branch touches ActiveFXPrefab, so 1000150 and 1000151 share
        // BeastSkillCycloneActiveFX while their prefab and hit effect differ.
        if (beastId == 1000150)
        {
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_Cyclone;
            this.EndPerformFXPrefab = effectElements.BeastSkillCycloneHitFX.gameObject;
        }

        if (beastId == 1000151)
        {
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_Cyclone2;
            this.EndPerformFXPrefab = effectElements.BeastSkillCycloneHit2FX.gameObject;
        }
    }
}

/// <summary>子彈資料 - 技能(エレエキ直上)</summary>
public class ProjectileRes_Skill_ElectricWave : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_ElectricWave() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設
        this.ActiveFXPrefab = effectElements.BeastSkillElectricWaveActiveFX.gameObject;
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_ElectricWave;
        this.EndPerformFXPrefab = effectElements.BeastSkillElectricWaveHitFX.gameObject;
    }

    /// <summary>依獸ID置換子彈</summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 丹陵拉(青)(B2300020)
        if (beastId == 1000020)
        {
            // As with Cyclone, the launch effect stays BeastSkillElectricWaveActiveFX for both
            // 1000020 and 1000021; only the prefab and hit effect switch.
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_ElectricWave;
            this.EndPerformFXPrefab = effectElements.BeastSkillElectricWaveHitFX.gameObject;
        }

        // 丹陵拉(灣)
        if (beastId == 1000021)
        {
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_ElectricWave2;
            this.EndPerformFXPrefab = effectElements.BeastSkillElectricWaveHit2FX.gameObject;
        }
    }
}

/// <summary>子彈資料 - 技能(エネルギーウェーブ)</summary>
public class ProjectileRes_Skill_EnergyWave : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_EnergyWave() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設值
        this.ActiveFXPrefab = null;
        // There is no override, so the EnergyWave prefab and hit effect apply to every beast that
        // uses this class.
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_EnergyWave;
        this.EndPerformFXPrefab = effectElements.BeastSkillEnergyWaveHitFX.gameObject;
    }
}

/// <summary>子彈資料 - 技能(炎のミサイル)</summary>
public class ProjectileRes_Skill_FireMissile : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_FireMissile() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設值
        this.ActiveFXPrefab = null;
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_FireMissile;
        // The end effect is WreckDamagedByBeastSkillFX, the same one PowerWave uses, rather than a
        // skill-specific hit effect.
        this.EndPerformFXPrefab = effectElements.WreckDamagedByBeastSkillFX.gameObject;
    }

    /// <summary>依獸ID置換子彈</summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        FXElements effectElements = App.Instance.FXElements;
        // Unlike the other overrides, this one swaps only ProjectilePrefab: for both 1000110 and
        // 1000111, EndPerformFXPrefab stays WreckDamagedByBeastSkillFX from the constructor.
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 荊棘哥吉拉(青)
        if (beastId == 1000110)
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_FireMissile;

        // 荊棘哥吉拉(灣)
        if (beastId == 1000111)
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_FireMissile2;
    }
}

/// <summary>子彈資料 - 技能(ガトリングキャノン)</summary>
public class ProjectileRes_Skill_GatlingGun : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_GatlingGun() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設值
        this.ActiveFXPrefab = null;
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_GatlingGun;
        this.EndPerformFXPrefab = effectElements.BeastSkillGatlingGunHitFX.gameObject;
    }

    /// <summary>依獸ID置換子彈</summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 德雷王(青)(B2900040)
        if (beastId == 1000290)
        {
            // 子彈
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_GatlingGun;
            // For 1000290 the values equal the constructor's, so this branch matters only when the
            // object previously got 1000291.
            this.EndPerformFXPrefab = effectElements.BeastSkillGatlingGunHitFX.gameObject;
        }
        // 德雷王(灣)
        if (beastId == 1000291)
        {
            // 子彈
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_GatlingGun2;
            // Hit2FX goes with GatlingGun2, keeping the prefab and effect in step.
            this.EndPerformFXPrefab = effectElements.BeastSkillGatlingGunHit2FX.gameObject;
        }
    }
}

/// <summary>子彈資料 - 技能(レーザービーム)</summary>
public class ProjectileRes_Skill_LaserBeam : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_LaserBeam() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設值
        this.ActiveFXPrefab = null;
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_LaserBeam;
        this.EndPerformFXPrefab = effectElements.BeastSkillLaserBeamHitFX.gameObject;
    }

    /// <summary>依獸ID置換子彈</summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 金星迦尼加(青)
        if (beastId == 1000200)
        {
            // 子彈
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_LaserBeam;
            // The same two IDs drive the split in SetProjectilePrefabByBeastID, where 1000200 gets
            // Long_Laser and 1000201 gets Long_Laser2, matching this LaserBeam and LaserBeam2
            // order.
            this.EndPerformFXPrefab = effectElements.BeastSkillLaserBeamHitFX.gameObject;
        }

        // 金星迦尼加(灣)
        if (beastId == 1000201)
        {
            // 子彈
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_LaserBeam2;
            this.EndPerformFXPrefab = effectElements.BeastSkillLaserBeamHit2FX.gameObject;
        }
    }
}

/// <summary>子彈資料 - 技能(パワーウェーブ)</summary>
public class ProjectileRes_Skill_PowerWave : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_PowerWave() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設值
        this.ActiveFXPrefab = null;
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_PowerWave;
        // There is no override, so every caller gets PowerWave with WreckDamagedByBeastSkillFX
        // regardless of beast ID.
        this.EndPerformFXPrefab = effectElements.WreckDamagedByBeastSkillFX.gameObject;
    }
}

/// <summary>子彈資料 - 技能(トゲニュッキニョッキ-落下的刺Drop)</summary>
public class ProjectileRes_Skill_PrickleDrop : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_PrickleDrop() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設值
        this.ActiveFXPrefab = null;
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_PrickleDrop;
        // Both effect fields stay null, so this skill shows only its prefab; PrickleRise below is
        // set up the same way with its own prefab.
        this.EndPerformFXPrefab = null;
    }
}

/// <summary>子彈資料 - 技能(トゲニュッキニョッキ-飛翔的刺Rise)</summary>
public class ProjectileRes_Skill_PrickleRise : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_PrickleRise() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設值
        this.ActiveFXPrefab = null;
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_PrickleRise;
        this.EndPerformFXPrefab = null;
    }
}

/// <summary>子彈資料 - 技能(必殺崩拳-竜牙)</summary>
public class ProjectileRes_Skill_Slash : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_Slash() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設
        this.ActiveFXPrefab = null;
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_Slash;
        this.EndPerformFXPrefab = effectElements.BeastSkillSlashHitFX.gameObject;
    }

    /// <summary>依獸ID置換子彈</summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // IDs 1000300 and 1000301 appear only here, not in SetProjectilePrefabByBeastID, so for a
        // beast class those IDs keep its default prefab.
        if (beastId == 1000300)
        {
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_Slash;
            this.EndPerformFXPrefab = effectElements.BeastSkillSlashHitFX.gameObject;
        }

        if (beastId == 1000301)
        {
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_Slash2;
            this.EndPerformFXPrefab = effectElements.BeastSkillSlashHit2FX.gameObject;
        }
    }
}

/// <summary>子彈資料 - 技能(音速の衝撃波)</summary>
public class ProjectileRes_Skill_SonicBoom : ProjectileRes
{
    /// <summary>建構子</summary>
    public ProjectileRes_Skill_SonicBoom() : base()
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 預設
        this.ActiveFXPrefab = effectElements.BeastSkillSonicBoomActiveFX.gameObject;
        // SonicBoom sets all three visual fields, and the override below never changes
        // ActiveFXPrefab.
        this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_SonicBoom;
        this.EndPerformFXPrefab = effectElements.BeastSkillSonicBoomHitFX.gameObject; // 「子彈 特效」(被子彈打到時的特效)
    }

    /// <summary>依獸ID置換子彈</summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        FXElements effectElements = App.Instance.FXElements;
        ProjectilePlayerElements projectileElements = App.Instance.ProjectilePlayerElements;

        // 1000070 returns to the constructor defaults; 1000071 switches to SonicBoom2 and
        // SonicBoomHit2FX; other IDs leave both fields alone.
        if (beastId == 1000070)
        {
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_SonicBoom;
            this.EndPerformFXPrefab = effectElements.BeastSkillSonicBoomHitFX.gameObject; // 「子彈 特效」(被子彈打到時的特效)
        }

        if (beastId == 1000071)
        {
            this.ProjectilePrefab = projectileElements.ProjectilePlayer_Skill_SonicBoom2;
            this.EndPerformFXPrefab = effectElements.BeastSkillSonicBoomHit2FX.gameObject; // 「子彈 特效」(被子彈打到時的特效)
        }
    }
}

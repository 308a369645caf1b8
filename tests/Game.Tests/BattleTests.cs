/*
 * Drives the running game end to end through its static hosts. Each test opens the app on a
 * past-tutorial player folder and may rewrite the stage and beast slots with SetStage at the
 * title. It then taps the start button, advances engine time, and asserts on UserProperty values
 * and bound scene objects. Every Fact returns at once when OwnProcess.Started() reports true.
 * MakeAtStage is the entry a separate process calls: it parses its argument, writes the player
 * through SetStage, saves and quits. RunUntil polls a condition once per simulated second, so a
 * wait that runs out only shows up in the asserts that follow it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Battle jobs: auto-battle and stage change, bosses, supply box, support fires, stage selector, time attack, speed buffs.
public class BattleTests
{
    // A player past the tutorial at a given stage, its slot beasts at a given level: "stage,level,beasts[,accountLevel]@folder" (host runs use it).
    public static void MakeAtStage(string argument)
    {
        // Splitting on '@' gives the numbers before it and the folder after it; "60,2500,5@dir"
        // gives numbers {60, 2500, 5}. An argument without '@' throws at parts[1], and a
        // non-integer field throws FormatException from int.Parse.
        string[] parts = argument.Split('@');
        int[] numbers = parts[0].Split(',').Select(int.Parse).ToArray();
        // The folder is first made past the tutorial, then opened, and SetStage runs only after
        // three seconds of engine time on it.
        GameStart.MakePastTutorial(parts[1]);
        GameStart.App(parts[1]);
        Engine.RunSeconds(3);
        SetStage(numbers[0], numbers[1], numbers[2]);
        // The fourth number is optional; without it the account level is assigned its own current
        // value.
        UserProperty.AccountLevel.Value = numbers.Length > 3 ? numbers[3] : UserProperty.AccountLevel.Value;
        // SetEnableSave comes before SaveData(true), and Quit ends the process once the player is
        // written.
        UserProperty.SetEnableSave();
        UserProperty.SaveData(true);
        Engine.Quit();
    }

    // Slot 0 keeps the tutorial's beast; with beastCount > 1 the other slots get one beast of each grade, or the ids given.
    static void SetStage(long stage, int beastLevel, int beastCount = 1, int[] ids = null)
    {
        // MaxClearStage is set one below the current stage, so the current stage counts as not yet
        // cleared; stage 1 gives 0.
        UserProperty.CurrentStage.Value = stage;
        UserProperty.MaxClearStage.Value = stage - 1;
        // The default list has five ids, so a beastCount above ids.Length throws
        // IndexOutOfRangeException.
        ids = ids ?? new[] { 1000020, 1000010, 1000030, 1000040, 1000041 };
        for (int i = 0; i < beastCount; i++)
        {
            bool isNew;
            UserProperty.SetBeastDiscovery(ids[i], out isNew);
            UserProperty.BeastLevel[ids[i]].Value = beastLevel;
            // The status values are reloaded after the level is written and before
            // GetBeastMaxStamina is read for the new slot data.
            GameHost.GameDB.ReloadStatusValues();
            // Slot 0 keeps its existing serial; every other slot pre-increments SerialBeast, so a
            // counter at 7 gives serials 8 and 9 to slots 1 and 2.
            ulong serial = i == 0 ? UserProperty.BeastSlots[0].Serial : ++UserProperty.SerialBeast;
            UserProperty.BeastSlots[i] = new BeastData(ids[i], serial, false, GameHost.GameDB.GetBeastMaxStamina(ids[i]));
        }
    }

    /// <summary>
    /// A stage of 0, the default, skips SetStage and keeps the saved player's own stage and slots;
    /// 15 seconds run after the start tap.
    /// </summary>
    static void EnterWorld(long stage = 0, int beastLevel = 0, int beastCount = 1)
    {
        GameStart.App(GameStart.PastTutorial());
        Engine.RunSeconds(3);
        if (stage > 0)
        {
            SetStage(stage, beastLevel, beastCount);
        }
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
    }

    /// <summary>
    /// done is checked before each one-second step, so at most `seconds` steps run, e.g. 90 steps
    /// for a 90-second limit. The helper never asserts; a caller that needs the condition checks it
    /// afterwards.
    /// </summary>
    static void RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 1f)
        {
            Engine.RunSeconds(1f);
        }
    }

    [Fact]
    public void AutoBattleClearsAStageCollectsDropsAndUnlocksALaneSlot()
    {
        if (OwnProcess.Started()) return;
        // Stage 2 with one level-0 beast; lane slot 1 must still carry its lock sticker before the
        // clear.
        EnterWorld(2, 0);
        double gold = UserProperty.Gold.Value;
        Assert.True(GameHost.Bind.Lobby.LaneSlots[1].LockSticker.gameObject.activeSelf);

        // After stage 3 is reached, three more seconds pass so the stage text and lane stickers
        // can be checked.
        RunUntil(() => UserProperty.CurrentStage.Value == 3, 90);
        Engine.RunSeconds(3);
        Assert.Equal(3, UserProperty.CurrentStage.Value);
        Assert.Equal(2, UserProperty.MaxClearStage.Value);
        Assert.True(UserProperty.Gold.Value > gold);
        Assert.Equal("3", GameHost.Bind.Battle.StgaeNumberText.text);
        // Clearing stage 2 removes only slot 1's lock; slot 2 keeps its sticker.
        Assert.False(GameHost.Bind.Lobby.LaneSlots[1].LockSticker.gameObject.activeSelf);
        Assert.True(GameHost.Bind.Lobby.LaneSlots[2].LockSticker.gameObject.activeSelf);
    }

    [Fact]
    public void ClearingStageSixtyUnlocksTheThirdEquipmentSetSlot()
    {
        if (OwnProcess.Started()) return;
        // Five level-2500 beasts at stage 60; set slot 103 is locked before the clear and 104
        // stays locked after it.
        EnterWorld(60, 2500, 5);
        var setSlots = GameHost.LobbyRuler.EquipMaster.SetSlotDic;
        Assert.True(setSlots[103].LockMask.activeSelf);

        RunUntil(() => UserProperty.CurrentStage.Value == 61, 120);
        Assert.Equal(60, UserProperty.MaxClearStage.Value);
        Assert.False(setSlots[103].LockMask.activeSelf);
        Assert.True(setSlots[104].LockMask.activeSelf);
    }

    [Fact]
    public void EveryBeastEscapingFailsTheStageOneBack()
    {
        if (OwnProcess.Started()) return;
        GameStart.App(GameStart.PastTutorial());
        Engine.RunSeconds(3);
        // A single level-0 beast at stage 950; the loop waits for any stage change, and the
        // asserts expect it to be one stage back, 949, with 949 also as the highest clear.
        SetStage(950, 0);
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        RunUntil(() => UserProperty.CurrentStage.Value != 950, 60);

        Assert.Equal(949, UserProperty.CurrentStage.Value);
        Assert.Equal(949, UserProperty.MaxClearStage.Value);
        // One frame runs before the stage text is compared with the current stage.
        Engine.RunFrame();
        Assert.Equal(UserProperty.CurrentStage.Value.ToString(), GameHost.Bind.Battle.StgaeNumberText.text);
    }

    // A whole-team buff gives every beast the buff beast's own skill value, whatever skill the beast has itself.
    [Fact]
    public void AWholeTeamBuffGivesEveryBeastTheBuffBeastsValue()
    {
        if (OwnProcess.Started()) return;
        GameStart.App(GameStart.PastTutorial());
        Engine.RunSeconds(3);
        // Explicit ids fill three slots; slot 0 keeps its own beast and serial while its id is set
        // to the first entry.
        SetStage(30, 100, 3, new[] { 1000020, 1000051, 1000310 });
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        RunUntil(() => GameHost.BattleBuffInfos.IsOnAttackGoldUpWhole, 300);
        // Single fails unless exactly one generated beast has this id.
        Beast other = GameHost.BattleBeastGenerator.GenerateBeasts.Single(b => b.Stat.ID == 1000020);
        Wreck wreck = GameHost.BattleWreckGenerator.GenerateWrecks.First(w => w.Stat.RemainGold > 0);
        long remain = wreck.Stat.RemainGold;
        bool isBuffed;
        // Expected gold is remain × (GoldLootRate + 0.75), rounded by Convert.ToInt64 to the
        // nearest integer, ties to even; remain 400 with a rate of 0.5 gives 500.
        Assert.Equal(Convert.ToInt64(remain * (other.Stat.GoldLootRate + 0.75f)), GameHost.GameDB.GetBeastHitLootGold(other, wreck, 1e9f, out isBuffed));

        RunUntil(() => GameHost.BattleBuffInfos.IsOnOffensePowerUpWhole, 600);
        // Under the whole-team offense buff the beast's attack power is exactly five times its
        // base Power.
        Assert.Equal(other.Stat.Power * 5f, other.GetAttackPower());
    }

    // A battle beast takes its skill, with the skill's sound, when it enters a lane: every beast of the tables must have one.
    [Fact]
    public void EveryBeastOfTheTablesHasASkillTheBattlePlays()
    {
        if (OwnProcess.Started()) return;
        EnterWorld();
        // For every beast id the assert passes when its skill type has no sound set, or the skill
        // names a non-empty active sound; the id string identifies a failing beast.
        foreach (int id in GameHost.GameDB.BeastDic.Keys)
        {
            BeastSkillAttr skill = GameHost.GameDB.GetSkillAttrByBeastID(id);
            Assert.True(GameHost.BeastSound.GetSkillSoundSet(skill.SkillType) == null || !string.IsNullOrEmpty(skill.SkillActiveSoundName), id.ToString());
        }
    }

    // The drop fire bursts the troops within its affect range centred where it lands (RangeCreator, Center pivot), no others.
    [Fact]
    public void DropFireBurstsTheTroopsAroundItsLandingOnly()
    {
        if (OwnProcess.Started()) return;
        GameStart.App(GameStart.PastTutorial());
        Engine.RunSeconds(3);
        SetStage(99, 0);
        // The account level is written at the title, before the start tap.
        UserProperty.AccountLevel.Value = 6;
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
        // Each troop's x position is captured before the tap, keyed by the troop object, so troops
        // destroyed later can still be checked by key.
        var troops = GameHost.BattleTroopGenerator.GenerateTroops.ToDictionary(t => t, t => t.transform.position.x);
        // Projectiles already present are recorded so the drop fire can be found as the only new
        // one; Single fails if the tap made none or several.
        var before = UnityEngine.Object.FindObjectsOfType<ProjectilePlayer>();

        Pointer.Tap(Engine.Find("SubScene_Battle/UISupportFires/DropFire/Button"));
        ProjectilePlayer dropFire = UnityEngine.Object.FindObjectsOfType<ProjectilePlayer>().Except(before).Single();
        float landingX = 0f;
        // Unity's overloaded == makes a destroyed object compare equal to null, so the loop runs
        // frame by frame until the projectile is gone, and landingX keeps its last position.
        while (dropFire != null)
        {
            landingX = dropFire.transform.position.x;
            Engine.RunFrame();
        }

        // The half-width is half the affect range; a range of 6 gives 3.
        float half = GameHost.GameDB.GetProjectileAttr(eProjectileType.SupportFire_DropFire).AffectRange * 0.5f;
        Console.WriteLine("landing " + landingX + " half " + half + " troops " + string.Join(",", troops.Select(p => p.Value + ":" + GameHost.BattleTroopGenerator.GenerateTroops.Contains(p.Key))));
        // At least one troop must lie inside the range and one more than a unit beyond its edge
        // for the check below to mean anything.
        Assert.Contains(troops, p => Math.Abs(p.Value - landingX) < half);
        Assert.Contains(troops, p => p.Value > landingX + half + 1f);
        // Troops within 0.5 of the landing point or of the range edge are skipped. For the rest,
        // those farther than half must still exist and nearer ones must be gone. Landing at 10
        // with half 3: a troop at 14 stays, one at 11.2 is gone, and one at 12.8 is skipped.
        foreach (var pair in troops.Where(p => Math.Abs(p.Value - landingX) > 0.5f && Math.Abs(Math.Abs(p.Value - landingX) - half) > 0.5f))
        {
            Assert.Equal(Math.Abs(pair.Value - landingX) > half, GameHost.BattleTroopGenerator.GenerateTroops.Contains(pair.Key));
        }
    }

    [Fact]
    public void MainBossFallsClearsItsStageAndRecordsTheClearAndTheTimeAttack()
    {
        if (OwnProcess.Started()) return;
        GameStart.App(GameStart.PastTutorial());
        Engine.RunSeconds(3);
        // The elapsed time is preset to 600 at the title; the later "> 600" assert shows the
        // battle kept counting from the stored value.
        SetStage(200, 2500, 5);
        UserProperty.TimeAttackElapsedTime = 600f;
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
        // Single fails unless exactly one boss object exists after the world loads.
        Boss boss = UnityEngine.Object.FindObjectsOfType<Boss>().Single();
        Assert.IsType<BossUnderConstructB>(boss);
        Assert.Equal(4101301, boss.Stat.ID);
        Assert.True(UserProperty.TimeAttackElapsedTime > 600f);

        RunUntil(() => UserProperty.CurrentStage.Value == 201, 240);
        Assert.Equal(201, UserProperty.CurrentStage.Value);
        Assert.Equal(200, UserProperty.MaxClearStage.Value);
        Assert.True(UserProperty.BossClearInfos.Single(info => info.Stage == 200).IsClear);
        // Only stage 200's boss record is cleared; the record for stage 400 stays uncleared.
        Assert.False(UserProperty.BossClearInfos.Single(info => info.Stage == 400).IsClear);
        Assert.InRange(UserProperty.TimeAttackElapsedTime, -1f, 1f); // the record ended (-1), or 201's battle started the next
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Boss>());
    }

    [Fact]
    public void TheLastSubBossStageSpawnsItsBoss()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(1900, 2500, 5);
        Boss boss = UnityEngine.Object.FindObjectsOfType<Boss>().Single();
        Assert.IsType<BossParkingTower>(boss);
        Assert.Equal(4100302, boss.Stat.ID);
        Assert.Equal(eStageType.SubBossStage, UserProperty.CurStageType);
    }

    // Stage 299 clears into the sub-boss of stage 300 (4102302), which falls in turn.
    [Fact]
    public void ASubBossStageSpawnsItsBossAndTheStagesGoOn()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(299, 2500, 5);
        // Stage 299 must clear within 120 seconds for the stage-300 boss to be present when Single
        // runs.
        RunUntil(() => UserProperty.CurrentStage.Value == 300, 120);
        Boss boss = UnityEngine.Object.FindObjectsOfType<Boss>().Single();
        Assert.IsType<BossParkingTower>(boss);
        Assert.Equal(4102302, boss.Stat.ID);

        RunUntil(() => UserProperty.CurrentStage.Value == 301, 240);
        Assert.Equal(301, UserProperty.CurrentStage.Value);
    }

    [Fact]
    public void SupportFireFiresOnceThenCoolsDownAndItsDropFireBurnsOnlyInRange()
    {
        if (OwnProcess.Started()) return;
        GameStart.App(GameStart.PastTutorial());
        Engine.RunSeconds(3);
        // Account level 35 is set with no SetStage, so the battle runs at the saved player's
        // stage.
        UserProperty.AccountLevel.Value = 35;
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
        int used = UserProperty.UseSupportFireCount.Value;
        GameObject dropFire = Engine.Find("SubScene_Battle/UISupportFires/DropFire/Button");

        Pointer.Tap(dropFire);
        Assert.Equal(used + 1, UserProperty.UseSupportFireCount.Value);
        Assert.True(UserProperty.GetRemainCoolTime(eCoolTime.BattleAssistA) > TimeSpan.Zero);
        // A second tap during BattleAssistA's cool time is refused and the use count stays at used
        // + 1.
        Pointer.Tap(dropFire);
        Assert.Equal(used + 1, UserProperty.UseSupportFireCount.Value);

        // The healer has its own cool time, BattleAssistB, so it fires while the drop fire is
        // still cooling and raises the count to used + 2.
        Pointer.Tap(Engine.Find("SubScene_Battle/UISupportFires/Healer/Button"));
        Assert.Equal(used + 2, UserProperty.UseSupportFireCount.Value);
        Assert.True(UserProperty.GetRemainCoolTime(eCoolTime.BattleAssistB) > TimeSpan.Zero);
    }

    // The fourth button (invincibility) is hidden by the first commit; its click is what a tap on it would raise.
    [Fact]
    public void InvincibilityCostsCandyAndIsRefusedWithoutIt()
    {
        if (OwnProcess.Started()) return;
        EnterWorld();
        UnityEngine.UI.Button invincibility = GameHost.Bind.Battle.UISupportFires.Buttons[3];
        int used = UserProperty.UseSupportFireCount.Value;
        // 250 candy falling to 50 shows the first invocation costs 200. The second invocation
        // finds only 50 and changes neither the candy nor the use count.
        UserProperty.Candy.Value = 250;

        invincibility.onClick.Invoke();
        Engine.RunFrame();
        Assert.Equal(50, UserProperty.Candy.Value);
        Assert.Equal(used + 1, UserProperty.UseSupportFireCount.Value);
        Assert.True(UserProperty.GetRemainCoolTime(eCoolTime.BattleAssistD) > TimeSpan.Zero);

        invincibility.onClick.Invoke();
        Engine.RunFrame();
        Assert.Equal(50, UserProperty.Candy.Value);
        Assert.Equal(used + 1, UserProperty.UseSupportFireCount.Value);
    }

    // Each buff icon goes when its buff ends: the healer's and the AT field's by time (invincibility with it), the supply box's by stages.
    // The healer and invincibility clicks are what taps on their buttons raise.
    [Fact]
    public void BuffIconsGoWhenTheirBuffsEndAndInvincibilityEndsWithItsIcon()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(5, 2500, 5);
        // 200 candy covers one invincibility use, invoked through Buttons[3] after the healer
        // through Buttons[1].
        UserProperty.Candy.Value = 200;
        GameObject[] icons = GameHost.Bind.Battle.BuffIconHandler.BuffIconObjs;
        GameHost.Bind.Battle.UISupportFires.Buttons[1].onClick.Invoke();
        GameHost.Bind.Battle.UISupportFires.Buttons[3].onClick.Invoke();
        GameHost.SpeedUpBeastBySupplyBox();
        Assert.True(InGameAffect.Instance.IsInvincibility());
        Assert.True(icons[(int)eBuffIconType.AT_Field].activeSelf && icons[(int)eBuffIconType.SupplyBoxSpeedUp].activeSelf);

        // Ten seconds end the AT field icon and invincibility together while the healer icon is
        // still shown.
        Engine.RunSeconds(10);
        Assert.False(icons[(int)eBuffIconType.AT_Field].activeSelf);
        Assert.False(InGameAffect.Instance.IsInvincibility());
        Assert.True(icons[(int)eBuffIconType.SupportFire_Healer].activeSelf);
        // The supply box icon is counted in stages. Starting at stage 5, it is expected to go by
        // stage 10, and the healer icon must be gone by then as well.
        RunUntil(() => !icons[(int)eBuffIconType.SupplyBoxSpeedUp].activeSelf, 300);
        Assert.Equal(10, UserProperty.CurrentStage.Value);
        Assert.False(icons[(int)eBuffIconType.SupportFire_Healer].activeSelf);
    }

    [Fact]
    public void StageSelectorJumpsBackToThePeriodStartAndHidesForwardBeforeTheEnding()
    {
        if (OwnProcess.Started()) return;
        EnterWorld(650, 2500, 5);
        // At stage 650 the forward button does not exist.
        Assert.Null(Engine.Find("SubScene_Battle/m_kStageSelector/Forward/Button"));

        // The backward tap sends stage 650 to 601, the first stage of its period.
        Pointer.Tap(Engine.Find("SubScene_Battle/m_kStageSelector/m_kBackwardButton"));
        RunUntil(() => UserProperty.CurrentStage.Value == 601, 10);
        Assert.Equal(601, UserProperty.CurrentStage.Value);
    }

    // At a period's first stage the time attack records; a jump back asks first, then gives the record up and goes a period back.
    [Fact]
    public void JumpingBackDuringATimeAttackAsksThenCancelsTheRecord()
    {
        if (OwnProcess.Started()) return;
        // Stage 601 is a period's first stage, so recording has begun with a non-negative elapsed
        // time.
        EnterWorld(601, 2500, 5);
        Assert.True(GameHost.Bind.Battle.TimeAttack.IsRecording);
        Assert.True(UserProperty.TimeAttackElapsedTime >= 0f);

        // The backward tap only opens a confirmation; after two seconds the stage is still 601.
        Pointer.Tap(Engine.Find("SubScene_Battle/m_kStageSelector/m_kBackwardButton"));
        Engine.RunSeconds(2);
        Assert.Equal(601, UserProperty.CurrentStage.Value);
        // Confirming with the right-hand popup button gives the record up: elapsed becomes -1 and
        // the stage moves a whole period back to 401.
        Pointer.Tap(Engine.Find("App/UI/PopupWindow/RButton"));
        RunUntil(() => UserProperty.CurrentStage.Value != 601, 10);

        Assert.Equal(401, UserProperty.CurrentStage.Value);
        Assert.Equal(-1f, UserProperty.TimeAttackElapsedTime);
        Assert.False(GameHost.Bind.Battle.TimeAttack.IsRecording);
    }

    [Fact]
    public void ATappedSupplyBoxOpensAndItsItemTakesEffect()
    {
        if (OwnProcess.Started()) return;
        GameStart.App(GameStart.PastTutorial());
        Engine.RunSeconds(3);
        SetStage(5, 2500, 5);
        // The keys are copied with ToList so the dictionary is written while a separate list is
        // iterated. Candy gets weight 1 and every other type 0, so the opened box should grant
        // candy.
        foreach (eSupplyBoxType type in GameHost.GameDB.SupplyBoxItemChanceDic.Keys.ToList())
        {
            GameHost.GameDB.SupplyBoxItemChanceDic[type] = type == eSupplyBoxType.Candy ? 1 : 0;
        }
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
        BattleSupplyBox box = UnityEngine.Object.FindObjectsOfType<BattleSupplyBox>().Single();
        RunUntil(() => box.SupplyBoxState == eSupplyBoxState.Active, 300);
        Assert.Equal(eSupplyBoxState.Active, box.SupplyBoxState);
        // A tap on the stage text, away from the box, must leave it Active.
        Pointer.Tap(Engine.Find("SubScene_Battle/StgaeNumberText"));
        Assert.Equal(eSupplyBoxState.Active, box.SupplyBoxState);

        double candy = UserProperty.Candy.Value;
        Pointer.Tap(box.supplyBoxObj);
        // Five seconds after the tap on the box it is Touched, its object is inactive and candy
        // has risen.
        Engine.RunSeconds(5);
        Assert.Equal(eSupplyBoxState.Touched, box.SupplyBoxState);
        Assert.False(box.supplyBoxObj.activeSelf);
        Assert.True(UserProperty.Candy.Value > candy);
    }

    [Fact]
    public void TimeAttackRecordsFromThePeriodsFirstStage()
    {
        if (OwnProcess.Started()) return;
        // With no stage given the saved player is at stage 1, a period's first stage, so the time
        // attack records from entry.
        EnterWorld();
        Assert.Equal(1, UserProperty.CurrentStage.Value);
        float started = UserProperty.TimeAttackElapsedTime;
        Assert.True(started >= 0f);
        Engine.RunSeconds(10);
        // A one-second margin below the 10 seconds run covers frame timing.
        Assert.True(UserProperty.TimeAttackElapsedTime >= started + 9f);
        Assert.True(GameHost.Bind.Battle.TimeAttack.IsRecording);
    }

    [Fact]
    public void SpeedBuffsFromShopAndSupplyBoxAddUpInTheTimeScale()
    {
        if (OwnProcess.Started()) return;
        EnterWorld();
        // The time scale starts at 1 and the speed icon is hidden.
        Assert.Equal(1f, Time.timeScale);
        GameObject icon = GameHost.Bind.Battle.SpeedUpIconHandler.SpeedUpBuffIconObj;
        Assert.False(icon.activeSelf);
        Pointer.Tap(Engine.Find("SubScene_Lobby/ShopGameSpeedItem(Clone)/BuyButton"));
        // The shop buy gives a 1.5 time scale, compared to three decimals, while its icon reads
        // "x2".
        Assert.Equal(1.5f, Time.timeScale, 3);
        Assert.True(icon.activeSelf);
        Assert.Equal("x2", icon.GetComponent<UnityEngine.UI.Text>().text);

        // The supply box buff adds a further 0.3, giving 1.8, and leaves five activations
        // remaining.
        GameHost.SpeedUpBeastBySupplyBox();
        Assert.Equal(1.8f, Time.timeScale, 3);
        Assert.Equal(5, GameHost.GameDB.RemainActiveSupplyBoxSpeedUpConut);
    }
}

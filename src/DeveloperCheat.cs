/*
 * Binds developer shortcut keys to game-state changes through UniRx streams set up once in Start.
 * Each stream watches every frame for a key or key combination, fires its handler, and
 * resubscribes so it can fire again. The handlers edit UserProperty, GameHost and App values
 * directly: currencies, counters, equipment, invention levels, cooldowns, time scale and stage
 * state. Several selection handlers share captured index variables, so a choice made with one key
 * is used by another. Holding F12 runs FastUnionEvent, a timed loop that summons and merges
 * beasts, guarded by the static fields declared here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using System.Collections;
using UnityEngine.UI;
using Stopwatch = System.Diagnostics.Stopwatch;

public class DeveloperCheat : MonoBehaviour
{
    /// <summary>
    /// Static, so the guard is shared by every instance; FastUnionEvent sets it while its loop
    /// runs, and repeat triggers then only extend the timer instead of starting a second loop.
    /// </summary>
    static bool underOverclock = false;
    /// <summary>
    /// Countdown in unscaled seconds for the running loop; each extra F12 trigger during a run adds
    /// 5.
    /// </summary>
    static float overClockRemainTime = 10f;

    /// <summary>
    /// Public, so it can be set in the Inspector; F10 passes it to
    /// UnionCalculator.CalcUnionMeatCount.
    /// </summary>
    public int UnionCalcTargetGrade = 2;

    /// <summary>
    /// Every binding below uses the same pattern: EveryUpdate emits once per frame, Where filters
    /// on key state, First completes on the first match, and Repeat resubscribes, so the handler
    /// runs once for each frame whose condition holds. With GetKeyDown that means once per press;
    /// with GetKey it means every frame while the key is held.
    /// </summary>
    void Start()
    {//1. 계정 레벨 업
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.L))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Adds the EXP amount stored in the account table row for the current account
                // level.
                GameHost.AddExp(GameHost.GameDB.AccountDic[UserProperty.AccountLevel.Value].EXP);
            });

        //2. 계정 레벨 898 설정 후 레벨 업
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.Alpha0))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Sets the level first, so the EXP lookup on the next line reads the row for level
                // 898.
                UserProperty.AccountLevel.Value = 898;
                GameHost.AddExp(GameHost.GameDB.AccountDic[UserProperty.AccountLevel.Value].EXP);
            });
        //3. 평가 팝업 표시
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.S))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                App.Instance.UI.ShowRatePopup();
            });

        //4. 보스 알림
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.F4))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                GameHost.Bind.Battle.BossScreenWarning.Play();
            });

        //5. 최종화
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.F3))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                App.Instance.StartEnding();
            });
        //6. 재화 지급 : 고기 50
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.Alpha1))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // GetKey, so this adds 50 every frame while Alpha1 is held; about one second at 60
                // fps adds 3000. The handler doesn't exclude Shift, so Shift+1 also triggers the
                // reset binding below in the same frame.
                UserProperty.Meat.Value += 50;
            });

        //7. 재화 지급 : 골드
        Observable.EveryUpdate()
            .Where(x => !Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.Alpha2))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Excludes LeftShift, so this and the Shift+2 binding below never fire in the same
                // frame.
                UserProperty.Gold.Value += 5052413130800832130;
            });

        //8. 재화 지급 : 골드 대량
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.Alpha2))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.Gold.Value += 18446744073709551610;

            });

        //9. 재화 지급 : 캔디 10000
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.Alpha3))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Like Alpha1, this has no Shift check, so Shift+3 also meets the candy reset
                // condition in that frame.
                UserProperty.Candy.Value += 10000;
            });

        //.1. 고기 0으로 초기화
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.Alpha1))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.Meat.Value = 0;
            });

        //.2. 캔디 0으로 초기화
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.Alpha3))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.Candy.Value = 0;
            });

        //.3. 변이 확률 100% 모드 전환
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.M))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Flips the flag on each M press; the splash on the next line shows the new state.
                GameHost.GameDB.IsCheatModeMutantChance = !GameHost.GameDB.IsCheatModeMutantChance;
                App.Instance.UI.ShowSplash(string.Format("Mutant Chance 100% 모드 : {0}", GameHost.GameDB.IsCheatModeMutantChance));
            });

        //.4. 합체 수 감소 : 1
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.LeftBracket))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // The Shift, Ctrl and Alt variants of [ and ] use GetKey, so each repeats every
                // frame while held; Ctrl+[ held for one second at 60 fps lowers the count by 3000.
                UserProperty.BeastUnionCount.Value -= 1;
                App.Instance.UI.ShowSplash(string.Format("합체 수 1- , 현재 : {0}", UserProperty.BeastUnionCount));
            });
        //..5. 합체 수 감소 : 50
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftBracket))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.BeastUnionCount.Value -= 50;
                App.Instance.UI.ShowSplash(string.Format("합체 수 50- , 현재 : {0}", UserProperty.BeastUnionCount));
            });
        //..6. 합체 수 감소 : 1,000
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftAlt) && Input.GetKey(KeyCode.LeftBracket))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.BeastUnionCount.Value -= 1000;
                App.Instance.UI.ShowSplash(string.Format("합체 수 1000- , 현재 : {0}", UserProperty.BeastUnionCount));
            });

        //.7. 합체 수 증가 : 1
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.RightBracket))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.BeastUnionCount.Value += 1;
                App.Instance.UI.ShowSplash(string.Format("합체 수 1+ , 현재 : {0}", UserProperty.BeastUnionCount));
            });
        //..8. 합체 수 증가 : 50
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.RightBracket))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.BeastUnionCount.Value += 50;
                App.Instance.UI.ShowSplash(string.Format("합체 수 50+ , 현재 : {0}", UserProperty.BeastUnionCount));
            });
        //..9. 합체 수 증가 : 1,000
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftAlt) && Input.GetKey(KeyCode.RightBracket))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.BeastUnionCount.Value += 1000;
                App.Instance.UI.ShowSplash(string.Format("합체 수 1000+ , 현재 : {0}", UserProperty.BeastUnionCount));
            });


        //...0. 생산 수 감소 : 1
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.Comma))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // The Comma and Period bindings mirror the bracket ones for the summon count: -1,
                // -50 or -1000 with Shift, Ctrl or Alt, and + for Period.
                UserProperty.BeastSummonCount.Value -= 1;
                App.Instance.UI.ShowSplash(string.Format("생산 수 1- , 현재 : {0}", UserProperty.BeastSummonCount));
            });
        //...1. 생산 수 감소 :50
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.Comma))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.BeastSummonCount.Value -= 50;
                App.Instance.UI.ShowSplash(string.Format("생산 수 50- , 현재 : {0}", UserProperty.BeastSummonCount));
            });
        //...2. 생산 수 감소 :1000
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftAlt) && Input.GetKey(KeyCode.Comma))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.BeastSummonCount.Value -= 1000;
                App.Instance.UI.ShowSplash(string.Format("생산 수 1000- , 현재 : {0}", UserProperty.BeastSummonCount));
            });

        //...3. 생산 수 증가 :1
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.Period))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.BeastSummonCount.Value += 1;
                App.Instance.UI.ShowSplash(string.Format("생산 수 1+ , 현재 : {0}", UserProperty.BeastSummonCount));
            });
        //...4. 생산 수 증가 :50
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.Period))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.BeastSummonCount.Value += 50;
                App.Instance.UI.ShowSplash(string.Format("생산 수 50+ , 현재 : {0}", UserProperty.BeastSummonCount));
            });
        //...5. 생산 수 증가 :1000
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftAlt) && Input.GetKey(KeyCode.Period))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                UserProperty.BeastSummonCount.Value += 1000;
                App.Instance.UI.ShowSplash(string.Format("생산 수 1000+ , 현재 : {0}", UserProperty.BeastSummonCount));
            });

        //...8. 스플래시 테스트
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.Alpha8))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                if (UnityEngine.Random.value > 0.7f)
                    App.Instance.UI.ShowSplash("스플래시 테스트");
                else if (UnityEngine.Random.value > 0.3f)
                    App.Instance.UI.ShowSplash("스플래시 테스트\n스플래시 테스트");
                else
                    App.Instance.UI.ShowSplash("스플래시 테스트\n스플래시 테스트\n스플래시 테스트");
            });

        //...9. 타임 스케일 너프
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.Q))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Sets a fixed scale of 0.1 on each Q press; E below raises it again in 0.5 steps.
                Time.timeScale = .1f;
            });
        //...10. 게임 배속 버프
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.W))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                GameHost.GameDB.SetGameSpeedBuff(true);
            });
        //...11. 타임 스케일 0.5 증가
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.E))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // The check runs before the add, so the scale can pass 20 by up to 0.5. From 0.1,
                // 39 presses reach 19.6, and the next one gives 20.1.
                if (Time.timeScale < 20)
                    Time.timeScale += .5f;
            });
        //...12. 치트 장비 지급
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.U))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Adds the item to the player's list, refreshes the equipment UI, then saves with
                // SaveData(true).
                EquipData equip = new EquipData(
                    0,
                    1
                    , 999);
                UserProperty.EquipList.Add(equip);
                GameHost.LobbyRuler.EquipMaster.ReloadInfo();
                UserProperty.SaveData(true);
            });

        //...14. 장비 랜덤 뽑기 결과 출력  L-Ctrl + o
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.O))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Draws 500000 results from UIEquipCooker.GetAllRandomEquipItemIgnoreStage and
                // counts how often each item id comes up.
                Dictionary<int, int> pairResult = new Dictionary<int, int>();
                float modDivider = 500000f;
                for (int i = 0;i< modDivider;i++)
                {
                    int pickedItem = UIEquipCooker.GetAllRandomEquipItemIgnoreStage();
                    if(pairResult.ContainsKey(pickedItem))
                    {
                        pairResult[pickedItem]++;
                    }
                    else
                    {
                        pairResult.Add(pickedItem, 1);
                    }
                }
                // Sorts the ids so the report lines come out in ascending id order.
                List<int> keyList = new List<int>(pairResult.Keys);
                keyList.Sort();
                string output = "Equip Random Pick Result\n\n";
                for (int i = 0; i < keyList.Count;i++)
                {
                    var key = keyList[i];
                    var count = pairResult[key];
                    // Share of all draws as a percentage: 12500 hits out of 500000 give 2.5,
                    // printed as "2.500" by the #0.000 format.
                    float percent = (float)count / modDivider * 100;
                    output += string.Format("{0} \t {1:#0.000} %\n",key,percent);
                }
            });

        //...15. 장비 획득 보상 결과 출력  L-Ctrl + u
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.U))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                Dictionary<int, int> pairResult = new Dictionary<int, int>();
                float modDivider = 500000f;
                for (int i = 0; i < modDivider; i++)
                {
                    // Same tally as Ctrl+O, but it calls the picker with argument 3.
                    int pickedItem = UIEquipCooker.GetAllRandomEquipItemIgnoreStage(3);
                    if (pairResult.ContainsKey(pickedItem))
                    {
                        pairResult[pickedItem]++;
                    }
                    else
                    {
                        pairResult.Add(pickedItem, 1);
                    }
                }
                List<int> keyList = new List<int>(pairResult.Keys);
                keyList.Sort();
                string output = "Reward Equip Random Pick Result\n\n";
                for (int i = 0; i < keyList.Count; i++)
                {
                    var key = keyList[i];
                    var count = pairResult[key];
                    float percent = (float)count / modDivider * 100;
                    output += string.Format("{0} \t {1:#0.000} %\n", key, percent);
                }
            });

        //...13. 치트 장비 획득
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.U))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                GameHost.LobbyRuler.RewardEquipItem();
            });
        //...14. 장비 드랍
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.P))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // The integer overload of Random.Range excludes the upper bound, so the first
                // argument is 1 to 5.
                GameHost.LobbyRuler.LootEquipItem(UnityEngine.Random.Range(1,6), -1);
            });

        //...15. 장비 종류 테스트용. O/P 키로 획득 장비 선택, I 키로 획득
        int targetEquipIDIndex = 0;
        // Copies the keys once, when Start runs, so later changes to EquipItemDic don't show up in
        // this list.
        List<int> equipItemKeys = new List<int>(GameHost.GameDB.EquipItemDic.Keys);
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.O) && !Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.LeftShift))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // O steps back through equipItemKeys and wraps: with 5 keys, index 0 goes to -1,
                // then to 4.
                targetEquipIDIndex--;
                targetEquipIDIndex = (targetEquipIDIndex >= 0) ? targetEquipIDIndex : equipItemKeys.Count - 1;
                int id = equipItemKeys[targetEquipIDIndex];
                string name = App.Instance.Lang.Word(id);
                App.Instance.UI.ShowSplash("선택된 유실물 :\n" + name + string.Format("({0})",id));
            });
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.P) && !Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.LeftShift))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // P steps forward and wraps: with 5 keys, index 4 goes to 5, which equals Count,
                // then to 0.
                targetEquipIDIndex++;
                targetEquipIDIndex = (targetEquipIDIndex != equipItemKeys.Count) ? targetEquipIDIndex : 0;
                int id = equipItemKeys[targetEquipIDIndex];
                string name = App.Instance.Lang.Word(id);
                App.Instance.UI.ShowSplash("선택된 유실물 :\n" + name + string.Format("({0})", id));
            });
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.I) && !Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.LeftShift))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Uses the index chosen with O and P; both closures capture the same local
                // variable, so the choice persists across presses.
                int id = equipItemKeys[targetEquipIDIndex];
                GameHost.LobbyRuler.LootEquipItem(5, id);
            });
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.I))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Each of the two items found by Place, 801 and 802, gains one level and gets its
                // own splash; if either is missing, it is skipped.
                var equipData = UserProperty.EquipList.Find(e => e.Place == 801);
                if(equipData != null)
                {
                    equipData.Level += 1;
                    string name = App.Instance.Lang.Word(equipData.ID);
                    App.Instance.UI.ShowSplash("유실물 레벨업 :\n" + name + string.Format("({0}), Lv.{1}",equipData.ID,equipData.Level));
                }
                var equipData2 = UserProperty.EquipList.Find(e => e.Place == 802);
                if (equipData2 != null)
                {
                    equipData2.Level += 1;
                    string name = App.Instance.Lang.Word(equipData2.ID);
                    App.Instance.UI.ShowSplash("유실물 레벨업 :\n" + name + string.Format("({0}), Lv.{1}", equipData2.ID, equipData2.Level));
                }
            });
        //모든 발명 레벨 90
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.V))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Sets level 90 for every value of eInvent, so each one must have an entry in
                // UserProperty.InventLevel.
                foreach (eInvent type in Enum.GetValues(typeof(eInvent)))
                {
                    UserProperty.InventLevel[type].Level = 90;
                }
                App.Instance.UI.ShowSplash("모들 발명 레벨 90");
            });

        //발명 레벨업 테스트
        int inventIndex = 0;
        // Snapshot of the invention keys; B and N cycle inventIndex through it with the same wrap
        // rule as O and P.
        List<eInvent> inventKeys = new List<eInvent>(UserProperty.InventLevel.Keys);
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.B))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                inventIndex--;
                inventIndex = (inventIndex >= 0) ? inventIndex : inventKeys.Count - 1;
                int id = (int)inventKeys[inventIndex];
                string name = App.Instance.Lang.Word(id);
                App.Instance.UI.ShowSplash(string.Format("발명 타겟 선택 : {0}",name));
            });
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.N))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                inventIndex++;
                inventIndex = (inventIndex != inventKeys.Count) ? inventIndex : 0;
                int id = (int)inventKeys[inventIndex];
                string name = App.Instance.Lang.Word(id);
                App.Instance.UI.ShowSplash(string.Format("발명 타겟 선택 : {0}", name));
            });
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.V))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // This handler checks no modifiers, so Shift+V and Ctrl+V also run it in the same
                // frame as their own handlers.
                var key = inventKeys[inventIndex];
                int id = (int)key;
                string name = App.Instance.Lang.Word(id);
                UserProperty.InventLevel[key].Level++;
                // Caps the level at 100.
                if (UserProperty.InventLevel[key].Level > 100)
                    UserProperty.InventLevel[key].Level = 100;
                // Writes back the type and level-up time, then reloads the invention UI and the
                // derived status values so they reflect the new level.
                UserProperty.InventLevel[key].Type = key;
                UserProperty.InventLevel[key].LastLevelUpTime = App.Instance.CurrentTime;
                GameHost.LobbyRuler.LevelInvent.ReloadInfo();
                GameHost.GameDB.ReloadStatusValues();
                App.Instance.UI.ShowSplash(string.Format("발명 [{0}] 레벨업. Lv.{1}",name, UserProperty.InventLevel[key].Level));
            });
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.V))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Together with the plain V handler in the same frame, Ctrl+V raises the level by
                // 11, capped at 100 after each step. Level 85 becomes 96; level 95 becomes 100.
                var key = inventKeys[inventIndex];
                int id = (int)key;
                string name = App.Instance.Lang.Word(id);
                UserProperty.InventLevel[key].Level+=10;
                if (UserProperty.InventLevel[key].Level > 100)
                    UserProperty.InventLevel[key].Level = 100;
                UserProperty.InventLevel[key].Type = key;
                UserProperty.InventLevel[key].LastLevelUpTime = App.Instance.CurrentTime;
                GameHost.LobbyRuler.LevelInvent.ReloadInfo();
                GameHost.GameDB.ReloadStatusValues();
                App.Instance.UI.ShowSplash(string.Format("발명 [{0}] 레벨업. Lv.{1}", name, UserProperty.InventLevel[key].Level));
            });

        //모든 쿨탐 리셋
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.R))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Sets each cooldown's finish time, for every eCoolTime value, to the current
                // time.
                foreach(eCoolTime state in Enum.GetValues(typeof(eCoolTime)))
                {
                    UserProperty.CoolTimeFinishDic[state] = App.Instance.CurrentTime;
                }
                App.Instance.UI.ShowSplash("쿨탐 리셋");
            });

        //... 유니온 결과 미리보기
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.F10))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Makes the time scale near zero before calling CalcUnionMeatCount with
                // UnionCalcTargetGrade.
                Time.timeScale = 1E-10f;
                UnionCalculator.CalcUnionMeatCount(UnionCalcTargetGrade);
            });
        //.0. 고속 유니온
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.F12))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // GetKey, so a new FastUnionEvent starts each frame F12 is held. While one run is
                // active, each of these adds 5 seconds and ends at once.
                Observable.FromMicroCoroutine(FastUnionEvent).Subscribe();
            });

        //.1. 스테이지 즉시 클리어
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.F5))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // F5 to F8 each pass a different eBattleStageState to CheckStageChange, with 0f as
                // the second argument.
                GameHost.StageChanger.CheckStageChange(eBattleStageState.ForceClear, 0f);
            });
        //.2. 10 스테이지 이동
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.F6))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                GameHost.StageChanger.CheckStageChange(eBattleStageState.Cheat10Stage, 0f);
            });
        //.3. 100 스테이지 이동
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.F7))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                GameHost.StageChanger.CheckStageChange(eBattleStageState.Cheat100Stage, 0f);
            });
        //.4. 클리어 실패 강제 스테이지
        Observable.EveryUpdate()
            .Where(x => Input.GetKeyDown(KeyCode.F8))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                GameHost.StageChanger.CheckStageChange(eBattleStageState.CheatClearFail, 0f);
            });

        //.5. (0,0) 위치의 새끼 제거
        Observable.EveryUpdate()
            .Where(x => Input.GetKey(KeyCode.RightShift) && Input.GetKeyDown(KeyCode.D))
            .First()
            .Repeat()
            .Subscribe(_ =>
            {
                // Removes only the lobby beast at grid cell (0,0), if one is there.
                var beast = UserProperty.BeastInLobby.Find(b => b.GridX == 0 && b.GridY == 0);
                if (beast != null)
                {
                    GameHost.LobbyRuler.RemoveBeastBaby(beast);
                }   
            });
    }

    /// <summary>
    /// Runs for a set number of unscaled seconds. Each loop summons a beast at a random spot inside
    /// the fence, waits a frame, then runs auto union four times. The summon calls pass true, with
    /// ItemBeastCage.IsCheatMode also set for the run.
    /// </summary>
    IEnumerator FastUnionEvent()
    {
        // A trigger that arrives during a run adds 5 seconds to the shared countdown and then
        // exits, so only one loop runs at a time.
        if(underOverclock)
        {
            float adderSeconds = 5f;
            overClockRemainTime += adderSeconds;
            App.Instance.UI.ShowSplash(string.Format("{0} 초 추가 ({1:0.#} 초 남음)",adderSeconds,overClockRemainTime));
            yield break;
        }
        underOverclock = true;
        ItemBeastCage.IsCheatMode = true;
        App.Instance.UI.ShowSplash(App.Instance.Lang.Word(50300076));
        // Invokes the onClick of the first main-menu tab button, as a click would, before the loop
        // starts one frame later.
        GameHost.Bind.Lobby.MainMenu.TabElements[0].Button.onClick.Invoke();
        yield return null;
        float fireTime = 0f;
        overClockRemainTime = 10;
        // The countdown uses unscaledDeltaTime, so Time.timeScale changes from Q or E don't change
        // how long a run lasts.
        while (overClockRemainTime > 0)
        {
            // fireTime builds up across iterations; once it passes 10 seconds, a splash shows the
            // remaining time and the total resets.
            fireTime += Time.unscaledDeltaTime;
            if (fireTime > 10)
            {
                App.Instance.UI.ShowSplash(string.Format("[치트 오버클럭 ]{0} 초 남음", overClockRemainTime));
                fireTime = 0;
            }
            yield return null;
            // Each iteration waits two frames but subtracts only the delta of one. At a steady 60
            // fps, the default 10 seconds takes about 20 seconds of real time.
            overClockRemainTime-= Time.unscaledDeltaTime;
            var pos = GameHost.Bind.Lobby.GetRandomPosInsideFence(3);
            GameHost.Bind.Lobby.BeastCreator.SummonBeast(pos,false,true);
            yield return null;
            for (int i = 0; i < 4;i++)
                GameHost.Bind.Lobby.AutoUnion.ExecuteAutoUnion(false, true);
            // Waits while the app is paused; no time is subtracted during the pause, so paused
            // time doesn't use up the countdown.
            while (App.Instance.IsPaused)
                yield return null;
        }
        // After the loop, reloads the creator's create-time info, shows the closing splash, forces
        // one garbage collection, and clears both flags so the next F12 trigger starts a new run.
        GameHost.Bind.Lobby.BeastCreator.ReloadCreateTimeInfo();

        App.Instance.UI.ShowSplash(App.Instance.Lang.Word(50300077));
        GC.Collect();
        ItemBeastCage.IsCheatMode = false;
        underOverclock = false;
    }
}

/*
 * A repeatable candy purchase for a timed overclock. A click takes the candy, counts the run, sets
 * the remaining time and starts a coroutine. Each frame the coroutine spends unscaled time,
 * summons a beast at one interval and runs auto-union at another, until the time runs out.
 * Starting again disposes the previous coroutine, so only one loop runs.
 */
using System;
using System.Collections;
using UniRx;
using UnityEngine;

public class UILevelCreateItemOverClock : UILevelCreateItem
{
    eLobbyStatus OverClock;
    IDisposable overClockSubscription;

    #region Util

    int overClockCost { get { return GameHost.GameDB.OverClockCost; } }

    public override void ReloadInfo()
    {
        // Only the button state is refreshed; the row shows no level or value.
        SetButtonStateCandy(overClockCost);
    }

    public override void SetItemType(eLobbyStatus type)
    {
        OverClock = eLobbyStatus.OverClock;
        Icon.sprite = App.Instance.UIElements.CreateIconDic[OverClock];
    }

    public override void InitializeStrings()
    {
        // The cost text is set once, at initialization.
        Cost.text = string.Format("{0:#,###}", overClockCost);
    }

    public override void InitializeButton()
    {
        LevelUp.OnClickAsObservable().First().Repeat().Subscribe(_ =>
        {
            // Stops if TakeOut fails, so nothing changes without payment.
            if (UserProperty.Candy.TakeOut(overClockCost) == false) return;
            UserProperty.OverClockExecuteCount.Value += 1;
            UserProperty.OverClockRemainTime = GameHost.GameDB.WorkTimeOverClock.TotalSeconds;
            GameHost.Bind.Lobby.BeastCreator.SetOverClockCreateTime();
            // Disposing the old loop before starting a new one keeps two loops from spending the
            // same remaining time.
            if (overClockSubscription != null) overClockSubscription.Dispose();
            overClockSubscription = Observable.FromMicroCoroutine(OverClockEvent).Subscribe();
        });
    }

    IEnumerator OverClockEvent()
    {
        float tick = 0;         // 자동Spawn
        float tick2 = 0;        // 자동Union

        App.Instance.UI.ShowSplash(App.Instance.Lang.Word(50300076));

        // Invokes the first main-menu tab's click to switch the lobby view.
        GameHost.Bind.Lobby.MainMenu.TabElements[0].Button.onClick.Invoke();             //소환사로 돌아오기 

        var FX = App.Instance.FXElements.OverClockFX;
        yield return null;
        int count = 0;
        while (UserProperty.OverClockRemainTime > 0)
        {
            yield return null;

            // Unscaled time keeps the countdown independent of Time.timeScale.
            UserProperty.OverClockRemainTime -= Time.unscaledDeltaTime;
            tick += Time.unscaledDeltaTime;
            tick2 += Time.unscaledDeltaTime;

            // Resetting to 0 drops any overshoot; with a 1-second interval and 1.02 elapsed, the
            // next summon waits another full second.
            if (tick >= GameHost.GameDB.OverClockAutoCreateTime)                // 자동 소환
            {
                tick = 0;
                var pos = GameHost.Bind.Lobby.GetRandomPosInsideFence(3);
                GameHost.Bind.Lobby.BeastCreator.SummonBeast(pos, false);
            }
            if (tick2 >= GameHost.GameDB.OverClockAutoUnionTime)
            {
                tick2 = 0;
                GameHost.Bind.Lobby.AutoUnion.ExecuteAutoUnion(false, true);

                count++;
                // Every fourth auto-union spawns the overclock FX at the floor.
                if (count == 4)
                {
                    var go = UnityEngine.Object.Instantiate(FX.gameObject);
                    go.transform.position = GameHost.Bind.Lobby.Floor.transform.position;
                    (go.GetComponent<FXDestroySelf>()).Play();
                    count = 0;
                }
            }
            // The loop holds here while the app is paused before the next frame's countdown.
            while (App.Instance.IsPaused)                                  ///pause에 대해 취약한 방식으로 되어있음
                yield return null;
        }
        // Restores the normal create-time display after overclock ends, then shows the closing
        // splash.
        GameHost.Bind.Lobby.BeastCreator.ReloadCreateTimeInfo();

        App.Instance.UI.ShowSplash(App.Instance.Lang.Word(50300077));

        GC.Collect();
    }

    #endregion Util
}

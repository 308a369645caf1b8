/*
 * Runs the lobby's automatic beast summoning: a progress slider fills over a duration read from
 * the game database, and then a beast is summoned if the creator stack and a free room allow it,
 * with a status text shown either way. The toggle button flips UserProperty.ActiveAutoCreate,
 * which both recolours the slider and holds the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class UIAutoCreator : UIAutoFunc
{
    const float ticTime = 0.1f;

    public override void Initialze()
    {
        base.Initialze();
        // Auto-create runs only when its lobby level is above zero; otherwise the widget is hidden
        // and the coroutine never starts.
        var stack = UserProperty.LobbyFuncLevel[eLobbyStatus.AutoCreate].Value;
        if (stack > 0)
        {
            StartAuto();
        }
        else
        {
            gameObject.SetActive(false);
        }
        SetAutoState();
        ActiveButton.onClick.AddListener(() =>
        {
            UserProperty.ActiveAutoCreate = !UserProperty.ActiveAutoCreate;
            SetAutoState();
        });
    }

    public void SetAutoState()
    {
        if (UserProperty.ActiveAutoCreate)
        {
            EnableAuto();
        }
        else
        {
            DisableAuto();
        }
    }

    public override IEnumerator AutoAction()
    {
        var time = 0f;
        var rate = GameHost.GameDB.LobbyStatusDic[eLobbyStatus.AutoCreate];
        Process.value = 0f;
        while (true)
        {
            while (time < rate)
            {
                yield return new WaitForSecondsRealtime(ticTime);
                time += ticTime;
                // The rate is read again on every tick, so a changed database value takes effect
                // mid-cycle; with a rate of 2 seconds and ticks of 0.1, the slider fills in about
                // 20 ticks.
                rate = GameHost.GameDB.LobbyStatusDic[eLobbyStatus.AutoCreate];
                var per = (time / rate);
                Process.value = per;
                // A pause or a disabled toggle holds the timer only after the tick already
                // counted.
                while (App.Instance.IsPaused)
                {
                    yield return null;
                }
                while (UserProperty.ActiveAutoCreate == false)
                {
                    yield return null;
                }
            }
            // Each cycle shows exactly one of three messages: no stack left, no empty room, or a
            // beast summoned at the position from GetRandomPosInsideFence(3f).
            if (UserProperty.CreatorStack.Value <= 0)
            {
                StateString.ChangeStringID(51300041);
                ShowStateText();
            }
            else if (GameHost.GameDB.HasEmptyRoomLobby == false)
            {
                StateString.ChangeStringID(51300042);
                ShowStateText();
            }
            else
            {
                var pos = GameHost.Bind.Lobby.GetRandomPosInsideFence(3f);
                GameHost.Bind.Lobby.BeastCreator.SummonBeast(pos);
                StateString.ChangeStringID(51300040);
                ShowStateText();
            }
            time = 0f;
            yield return null;
            Process.value = 0f;
            while (App.Instance.IsPaused)
            {
                yield return null;
            }
            while (UserProperty.ActiveAutoCreate == false)
            {
                yield return null;
            }
        }
    }
}

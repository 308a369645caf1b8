/*
 * Drives the lobby creator: a coroutine builds a summon stack up to a cap while filling a gauge, a
 * tap summons a beast, and a drag moves the creator within clamped world limits. The pointer
 * handlers share phase: a press sets TouchDown, a drag start turns it into Drag, and release
 * either summons or lands the creator. Initialize must run first, since it caches the camera,
 * limits, cap and create time used elsewhere. Each summon is announced through OnSummonBeast.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;
using UniRx;

public class UIBeastCreator : UIEventTrigger
{
    public Animator Animator;
    public Slider   Gauge;
    public Text StackCount;
    public Text MaxCount;

    int     cachedMaxStack;
    float   cachedCreateTime;

    Camera  lobbyCamera;
    Vector2 firstTouchPos;
    Vector2 dragStartPos;
    
    Vector3 scale;

    public float Radius { get; set; }
    public float PositionCorrectY { get; set; }
    public static Broadcaster OnSummonBeast { get { return onSummonBeastMIC.Broadcaster; } }
    static Broadcaster.MIC onSummonBeastMIC = new Broadcaster.MIC();

    Phase phase;

    public void Initialize()
    {
        ReloadBeastStackCountUI();

        cachedMaxStack = GameHost.GameDB.CreatorMaxStack;
        SetUITextValue(MaxCount, cachedMaxStack);
        cachedCreateTime = GameHost.GameDB.CreatorTime;
        lobbyCamera = App.Instance.LobbyCamera;

        scale = transform.localScale;

        Radius = 5.5f;
        PositionCorrectY = -1f;

        // A micro-coroutine only allows yield return null, which is all CreatorUpdate uses.
        Observable.FromMicroCoroutine(CreatorUpdate).Subscribe();
        InitializeDrag();

        Vector4 fence = GameHost.Bind.Lobby.LobbyFence;
        // Limits are pulled in from the lobby edges by fractions of Radius: with 5.5, x stays
        // within ±(LobbyOffsetRight − 3.99) and y runs from fence.z + 3.19 to floor top − 4.07.
        float maxX = GameHost.GameScreen.LobbyOffsetRight - Radius * 0.725f;

        float floorTopY = GameHost.GameScreen.LobbyWorldOffsetFloorTop - Radius * 0.74f;
        float _minY = fence.z + Radius * 0.58f;

        DragLimit = new Vector4(-maxX, maxX, _minY, floorTopY);

        Vector3 pos = transform.position;
        pos.y = GameHost.Bind.Lobby.LobbyFence.z + 3.25f;
        transform.position = pos;

        GameHost.LobbyRuler.RequestBeastGetawayFromCreator();
    }

    public override void OnPointerDownDelegate(PointerEventData data)
    {
        // An ignored press leaves phase unchanged, so when it is TouchReady the drag handlers also
        // stay idle.
        if (GameHost.LobbyRuler.IsOnClickBeast)
            return;

        firstTouchPos = data.position;

        phase = Phase.TouchDown;
    }

    public override void OnPointerUpDelegate(PointerEventData data)
    {
        // Still TouchDown means no drag began, so the release counts as a tap.
        if (phase == Phase.TouchDown)
        {
            Vector2 spawnPos = GameHost.Bind.Lobby.GetRandomPosInsideFence(3f);
            RequestSummon(spawnPos);
        }
        else
        {
            SetLandState();
        }

        phase = Phase.TouchReady;
    }

    public override void OnPointerBeginDragDelegate(PointerEventData data)
    {
        if (phase == Phase.TouchReady)
            return;

        dragStartPos = data.position;

        SetMoveState();
    }

    public override void OnPointerDragDelegate(PointerEventData data)
    {
        if (phase == Phase.TouchReady)
            return;

        // Eases the press point toward the drag start on each event, so the gap between where the
        // finger pressed and where dragging began shrinks and the creator catches up to the
        // finger.
        firstTouchPos = Vector2.Lerp(firstTouchPos, dragStartPos, Time.unscaledDeltaTime * 10f);

        Vector2 delta = data.position - dragStartPos;
        Vector2 pos = firstTouchPos + delta;

        Vector2 result = lobbyCamera.ScreenToWorldPoint(pos);

        // Clamps y to [DragLimit.z, DragLimit.w] and x to [DragLimit.x, DragLimit.y].
        result.y = result.y < DragLimit.z ? DragLimit.z : (result.y > DragLimit.w ? DragLimit.w : result.y);
        result.x = result.x < DragLimit.x ? DragLimit.x : (result.x > DragLimit.y ? DragLimit.y : result.x);

        transform.position = result;
    }

    public void SetMoveState ()
    {
        phase = Phase.Drag;
        // Enlarged 10% while carried; SetLandState restores the scale cached in Initialize.
        transform.localScale *= 1.1f;

        GameHost.Bind.RequestNoTouchGuide(UINoneTouchGuide.Requestor.Creator);
    }

    public void SetLandState()
    {
        phase = Phase.TouchReady;
        transform.localScale = scale;

        GameHost.LobbyRuler.RequestBeastGetawayFromCreator();
    }

    public void RequestSummon(Vector2 spawnPos)
    {
        // The trigger and sound below fire even when SummonBeast returns early.
        SummonBeast(spawnPos);

        Animator.SetTrigger("SummonBeast");
        App.Instance.Sound.Fx.Play(eSFXType.UI, $"Lobby_BeastCreateEmpty{Random.Range(1, 4)}");
    }

    public void SummonBeast (Vector2 spawnPos, bool showWarning = true, bool forceSummon = false)
    {
        // forceSummon skips the stack and room checks and spends no stack; with showWarning false
        // the room check is skipped entirely, not just its message.
        if (forceSummon == false)
        {
            if (UserProperty.CreatorStack.Value <= 0)
                return;
            else if (showWarning && GameHost.GameDB.HasEmptyRoomLobby == false)
            {
                App.Instance.UI.ShowSplash(App.Instance.Lang.Word(51300010)); //사육장이 꽉 찼습니다
                if (UserProperty.LobbyFuncLevel[eLobbyStatus.Space].Value < 3)
                    App.Instance.UI.ShowSplash(App.Instance.Lang.Word(50609112));
                return;
            }

            UserProperty.CreatorStack.Value -= 1;
            UserProperty.BeastSummonCount.Value += 1;
            ReloadBeastStackCountUI();
        }

        BeastSpirit spirit = GameHost.LobbyRuler.RequestBeastSummon(spawnPos);
        // Locked and hidden; cage.DropCage receives it with the real spawn position, while the
        // cage starts one unit below BeastRenderLimitY.
        spirit.SelfData.IsLock = true;
        spirit.gameObject.SetActive(false);

        Vector2 uncaptureSpawnPos = spawnPos;
        uncaptureSpawnPos.y = GameHost.Bind.Lobby.BeastRenderLimitY - 1.0f;
        ItemBeastCage cage = GameHost.BeastUncageFXPool.PopObj(uncaptureSpawnPos);

        cage.DropCage(spirit, spawnPos);

        onSummonBeastMIC.Say();
    }

    public void ReloadMaxStackInfo ()
    {
        cachedMaxStack = GameHost.GameDB.CreatorMaxStack;
        SetUITextValue(MaxCount, cachedMaxStack);
    }

    public void ReloadCreateTimeInfo()
    {
        cachedCreateTime = GameHost.GameDB.CreatorTime;
    }

    //슈퍼 클럭 버프를 해주기 위한...
    public void SetOverClockCreateTime ()
    {
        cachedCreateTime = GameHost.GameDB.OverClockCreateTime;
    }

    IEnumerator CreatorUpdate()
    {
        // The timer starts full, so the first pass grants a stack at once if below the cap.
        float ComsumptionCoolTimer = cachedCreateTime;
        SetUISliderValue(Gauge, ComsumptionCoolTimer / cachedCreateTime);

        while (true)
        {
            while (ComsumptionCoolTimer < cachedCreateTime)
            {
                yield return null;

                ComsumptionCoolTimer += Time.unscaledDeltaTime;
                // Fill is elapsed over create time: with 10 s, 5 s in shows 0.5. cachedCreateTime
                // is re-read each frame, so SetOverClockCreateTime affects the cycle in progress.
                float delta = ComsumptionCoolTimer / cachedCreateTime;
                SetUISliderValue(Gauge, delta);
                while (App.Instance.IsPaused)
                    yield return null;
            }

            if (ComsumptionCoolTimer >= cachedCreateTime && UserProperty.CreatorStack.Value < cachedMaxStack)
            {
                UserProperty.AddBeastStack(1);
                ComsumptionCoolTimer = 0f;
                ReloadBeastStackCountUI();
            }

            // At the cap the timer is held at zero, so a new cycle starts only after the stack
            // drops below the cap.
            while (UserProperty.CreatorStack.Value >= cachedMaxStack)
            {
                yield return null;
                ComsumptionCoolTimer = 0f;
            }

            while (App.Instance.IsPaused)
                yield return null;

            SetUISliderValue(Gauge, 0f);

            // Resets phase once per cycle when no mouse button is held.
            if (Input.GetMouseButton(0) == false)
                phase = Phase.TouchReady;

            yield return null;
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus == false)
        {
            // On resume, credits stacks for the time away, then refreshes the count.
            UserProperty.AddBeastStackForSleepTime();
            SetUITextValue(StackCount, UserProperty.CreatorStack.Value);
        }
    }

    void ReloadBeastStackCountUI()
    {
        SetUITextValue(StackCount, UserProperty.CreatorStack.Value);
    }

    void SetUITextValue(Text _target, int _value)
    {
        _target.text = _value.ToString();
    }

    void SetUISliderValue(Slider _target, float _value)
    {
        _target.value = _value;
    }

    void OnDrawGizmos()
    {
        Vector3 pos = transform.position;
        pos.y = pos.y + PositionCorrectY;
        Gizmos.DrawWireSphere(pos, Radius);
    }

    public enum Phase
    {
        TouchReady,
        TouchDown,
        Drag
    }
}

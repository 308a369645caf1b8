/*
 * A touchable supply box appears on the battle field and drifts across it, and tapping it runs an
 * item executor. Initialize hides the box and sets NotAppear. prepareAppear stores the executor
 * and its fallback, picks an escape side, and picks a camera X threshold from a random wreck.
 * Update waits until the battle camera passes that threshold, places the box 30 units left of the
 * camera and shows it. While Active, the box moves each frame and the first touch is tested
 * against a circle of radius boundRange; a hit hides the box, sets Touched and calls ExecuteItem.
 */
using UnityEngine;

public class BattleSupplyBox : MonoBehaviour 
{
    public GameObject supplyBoxObj;
    private ISupplyBoxItem supplyBoxItemExecutor;
    /// <summary>
    /// prepareAppear sets this to null when no second executor is passed, and performItemBox moves
    /// it into the main slot only for an ads executor while the network is off.
    /// </summary>
    private ISupplyBoxItem subSupplyBoxItemExecutor; //인터넷 연결이 끊겼을 때의 서브 실행자

    private Camera battleCamera;
    private Animator animator;
    private float curStageMaxPosX;
    /// <summary>
    /// Battle camera X that must be exceeded before the box appears; setCurStageAppearPosition sets
    /// it 30 units left of a random wreck.
    /// </summary>
    private float supplyBoxActivePosX;

    /// <summary>
    /// Counts unscaled seconds of movement while Active and is reset in prepareAppear; move returns
    /// before adding to it while the app is paused, so pauses do not count.
    /// </summary>
    private float stayElapsedTime;
    private eSupplyBoxMoveDir moveDir;
    /// <summary>
    /// Side the box leaves by once STAY_DURATION has passed, drawn with even odds in prepareAppear.
    /// </summary>
    private eSupplyBoxMoveDir escapeDir;

    private const float STAY_DURATION = 15.0f;
    /// <summary>
    /// Half-width of the patrol band around the camera: the box turns back once it is more than 12
    /// units past the camera X on either side.
    /// </summary>
    private const float STAY_OFFSETX = 12.0f;
    private const float DEFAULT_SCALE = 3.0f; //원래 크기 조정
    private const float DEFAULT_MOVE_SPEED = 10.5f;

    private float boundRange = 3.0f;//터치 판정 할 원의 반지름 크기. 기즈모로 표시됨.

    

    public eSupplyBoxState SupplyBoxState //박스의 행동 패턴을 결정짓는 상태
    {
        get;
        set;
    }

    void Awake()
    {
        if (animator == null)
        {
            animator = gameObject.GetComponentInChildren<Animator>();
        }
        
        // The camera is cached once here, so App.Instance must already hold the battle camera when
        // this component wakes.
        battleCamera = App.Instance.BattleCamera;
    }

    /// <summary>
    /// 최초 초기화
    /// </summary>
    public void Initialize()
    {
        transform.localScale = Vector3.one * DEFAULT_SCALE;
        supplyBoxObj.SetActive(false);
        SupplyBoxState = eSupplyBoxState.NotAppear;
        setDefaultPosition();
    }

    /// <summary>
    /// 전투 중의 초기화
    /// </summary>
    public void prepareAppear(ISupplyBoxItem boxItemExecutor ,ISupplyBoxItem subBoxItemExecutor = null)
    {
        supplyBoxItemExecutor = boxItemExecutor;
        subSupplyBoxItemExecutor = subBoxItemExecutor; //네트워크가 끊겼을 때에 대한 예외처리
        SupplyBoxState = eSupplyBoxState.NotActive;
        setDefaultPosition();

        stayElapsedTime = 0.0f;
        moveDir = eSupplyBoxMoveDir.Right;
        // Random.value > 0.5 gives each side about even odds; the escape side is fixed for the
        // whole appearance.
        escapeDir = Random.value > 0.5f ? eSupplyBoxMoveDir.Right : eSupplyBoxMoveDir.Left;

        // Right-side escapes end 20 units past this width (see move).
        curStageMaxPosX = GameHost.RequestCurStageMaxMapWidth();
        supplyBoxObj.SetActive(false);

        // The threshold is drawn again on every prepareAppear, so each appearance can use a
        // different wreck.
        setCurStageAppearPosition();
    }

    void Update()
    {
        if (SupplyBoxState == eSupplyBoxState.NotActive)
        {
            Vector3 pos = battleCamera.transform.position;

            // Example: a wreck at x = 100 gives a threshold of 70, so the box turns Active on the
            // first frame the camera X passes 70.
            if (pos.x > supplyBoxActivePosX)
            {
                SupplyBoxState = eSupplyBoxState.Active;

                // The box starts off to the left of the camera, and moveDir starts as Right, so it
                // slides in toward the camera.
                float posX = battleCamera.transform.position.x - 30.0f; //카메라 시작점 부터 출발
                base.transform.position = new Vector3(posX, base.transform.position.y, base.transform.position.z);

                supplyBoxObj.SetActive(true);
            }
            else
            {
                // A NotActive box returns here, so it neither moves nor takes touches.
                return;
            }
        }

        if (SupplyBoxState == eSupplyBoxState.Active)
        {
            move();

            // Only touch 0 and only its Began phase are checked, so a finger held down or dragged
            // onto the box does not open it.
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    Vector3 pos = Input.GetTouch(0).position;

                    // The touch position is in screen pixels; isInBoundSize converts it to world
                    // space.
                    if (isInBoundSize(pos))
                    {
                        performItemBox();
                    }
                }
            }
        }
        else if (SupplyBoxState == eSupplyBoxState.Touched ||
            SupplyBoxState == eSupplyBoxState.ArrivedFinishPos ||
            SupplyBoxState == eSupplyBoxState.NotAppear)
        {
            return;
        }

    }

    private void performItemBox()
    {
        //현재 아이템 박스가 ADs 아이템 박스인 상황에서 인터넷 연결이 되지 않는다면 서브에서 받아오자
        bool isADsType = supplyBoxItemExecutor is SupplyBoxItem_Ads;
        // The network check happens at the moment of the tap, so the fallback executor is used
        // only if the connection is down at that time.
        if (isADsType && !PhoneInfo.IsEnableNetwork)
        {
            supplyBoxItemExecutor = subSupplyBoxItemExecutor;
            subSupplyBoxItemExecutor = null;
        }


        supplyBoxObj.SetActive(false);

        // Touched is set before ExecuteItem, so later Update frames skip both movement and touch
        // checks and the item cannot run twice.
        SupplyBoxState = eSupplyBoxState.Touched;

        App.Instance.Analytics.SendEvent(eAnalyticsEventType.SupplyBox_Click);
        supplyBoxItemExecutor.ExecuteItem();
    }
   
    private void move()
    {
        if (App.Instance.IsPaused)
        {
            return;
        }

        // Unscaled time keeps the patrol timing and speed independent of Time.timeScale.
        stayElapsedTime += Time.unscaledDeltaTime;

        if (stayElapsedTime < STAY_DURATION)
        {
            var camPos = App.Instance.BattleCamera.transform.position;
            var pos = base.transform.position;

            //방향 조정
            if (moveDir == eSupplyBoxMoveDir.Right)
            {
                // Example: with the camera at x = 50, the box turns left once past x = 62 and
                // turns right again once below x = 38.
                if (camPos.x + STAY_OFFSETX < pos.x)
                {
                    moveDir = eSupplyBoxMoveDir.Left;
                }
            }
            else if (moveDir == eSupplyBoxMoveDir.Left)
            {
                if (camPos.x - STAY_OFFSETX > pos.x)
                {
                    moveDir = eSupplyBoxMoveDir.Right;
                }
            }

            float dirX = moveDir == eSupplyBoxMoveDir.Right ? 1.0f : -1.0f;
            Vector3 nextPos = base.transform.position;
            // The box moves at 10.5 world units per unscaled second.
            nextPos.x += Time.unscaledDeltaTime * DEFAULT_MOVE_SPEED * dirX;
            base.transform.position = nextPos;
        }
        else
        {
            if (escapeDir == eSupplyBoxMoveDir.Right)
            {
                // The right finish line is the stage width plus 20; the left one is a fixed world
                // x of -30.
                float finishPosX = curStageMaxPosX + 20.0f;

                if (finishPosX < base.transform.position.x)
                {
                    //도착
                    SupplyBoxState = eSupplyBoxState.ArrivedFinishPos;
                    // Arriving only changes the state, which halts movement and touch checks;
                    // supplyBoxObj is left active.
                    return;
                }
            }
            else
            {
                float finishPosX = -30.0f;

                if (finishPosX > base.transform.position.x)
                {
                    //도착
                    SupplyBoxState = eSupplyBoxState.ArrivedFinishPos;
                    return;
                }
            }

            //탈출. 바로 움직이기
            float moveSpeed = DEFAULT_MOVE_SPEED * 3.0f;
            float dirX = escapeDir == eSupplyBoxMoveDir.Right ? 1.0f : -1.0f;
            Vector3 nextPos = base.transform.position;
            nextPos.x += Time.unscaledDeltaTime * moveSpeed * dirX;
            base.transform.position = nextPos;  
        }
    }

    private bool isInBoundSize(Vector3 inputPos)
    {
        inputPos = battleCamera.ScreenToWorldPoint(inputPos);
        // Replacing z with the box's own z makes the test compare only the X and Y distance.
        inputPos.z = base.transform.position.z;

        // This holds the plain distance, not a squared one. Example: box at (10, 5) and touch at
        // (12, 7) gives about 2.83, which is within the radius of 3.
        float sqrLen = (base.transform.position - inputPos).magnitude;

        if (sqrLen <= boundRange)
        {
            return true;
        }
        return false;
    }

    private void setDefaultPosition()
    {
        Vector3 pos = App.Instance.BattleCamera.transform.position;
        float offsetY = GameHost.GameScreen.BattleOffsetLeftBottom.y;

        // The x and z values set here are temporary; Update replaces x with the camera X minus 30
        // when the box activates.
        pos.x = 0;
        pos.y = offsetY + 12.2f;
        pos.z = 0;

        base.transform.position = pos;
    }

    /// <summary>
    /// 현재 스테이지에서의 랜덤 위치에 등장
    /// </summary>
    private void setCurStageAppearPosition()
    {
        int curStageWreckNum = GameHost.CurStageWreckNum;
        // The int overload of Random.Range excludes its upper bound, so the index falls in 0 to
        // CurStageWreckNum - 1.
        int randomWreckIndex = UnityEngine.Random.Range(0, curStageWreckNum);

        Wreck refWreck = GameHost.BattleWreckGenerator[randomWreckIndex];
        Vector3 wreckPos = refWreck.transform.position;

        this.supplyBoxActivePosX = wreckPos.x - 30.0f;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        // In the editor, the blue sphere shows the touch radius and the yellow line runs to the
        // activation X.
        Gizmos.DrawWireSphere(transform.position, boundRange);

        Gizmos.color = Color.yellow;
        var pos = base.transform.position;
        Gizmos.DrawLine(pos, new Vector3(supplyBoxActivePosX, pos.y, pos.z));
    }

    private enum eSupplyBoxMoveDir
    {
        Left,
        Right
    }
}

/*
 * Lobby form of a beast. InitializeBeastSpirit sets up a touchable lobby beast with its gauges,
 * lock icon, colliders, layers and lobby states. InitializeBookBeast sets up a still display
 * instead: its animator is disabled, its collider is removed and it draws on the UI layer. For a
 * touch, OnMouseDown picks the beast and lifts it to the UI layer. OnMouseDrag then either drags
 * it, once the touch moves past LockDragThreshold, or toggles its lock through a hard press or a
 * one-second hold. OnMouseUp passes the beast to the battle slot's drop check. App pause and
 * resume swap it between the Paused and Idle lobby states, except for book beasts.
 */
using UnityEngine;

public class BeastSpirit : Beast
{
    /// <summary>
    /// Drag-start distance in world units, shared by every instance. The pressure lock also accepts
    /// movement up to 1.25 times this value.
    /// </summary>
    public static float LockDragThreshold = 1.0f;

    private GameObject lockObj;
    private float height;
    private float touchAdjust;

    private CircleCollider2D circleColl;
    private UnityEngine.Rendering.SortingGroup sortGroup;
    private string sortDefaultLayer;

    /// <summary>
    /// Set true only by InitializeBookBeast. OnApplicationPause leaves those beasts' states
    /// untouched.
    /// </summary>
    private bool isBookSpirit;

    /// <summary>
    /// Seconds the touch has been held without becoming a drag. Advanced only in OnMouseDrag and
    /// reset on each press.
    /// </summary>
    public float TouchTime;
    private bool firstTouched = false;
	/// <summary>
	/// Set after a hold toggles the lock. Later drag events are then ignored until release, so one
	/// hold toggles the lock only once.
	/// </summary>
	private bool touchForLock = false;

	private Vector3 firstTouchPos = Vector3.zero;
    Vector3 dragStartTouchPos = Vector3.zero;
    /// <summary>
    /// Beast position that the drag offset is added to. It is pulled toward dragStartTouchPos while
    /// the finger moves.
    /// </summary>
    Vector3 dragStartBeastPos = Vector3.zero;
    Vector3 currentTouchWorldPos = Vector3.zero;
    /// <summary>
    /// Distance from the first touch point, in the xy plane. Compared against LockDragThreshold.
    /// </summary>
    float dragedDist = 0.0f;

    public int ID { get { return SelfData.ID; } }
    public Camera LobbyCamera { get { return App.Instance.LobbyCamera; } }
    public Transform Pivot { get; set; }
    public bool IsDrag { get; private set; }

    private int lobbyLayer { get { return GameHost.GameDB.LobbyBeastLayer; } }
    private float sizeConst { get { return GameHost.LobbyRuler.BeastSize; } }
    private float topLimit { get { return GameHost.Bind.Lobby.BeastRenderLimitY; } }

    public void InitializeBeastSpirit(ePawnState startState)
    {
        Animator = GetComponent<Animator>();

        var rdBodyComponent = GetComponent<Rigidbody2D>();
        // The Rigidbody2D is removed so the lobby beast's position is set only by its states and
        // by dragging.
        Destroy(rdBodyComponent);

        circleColl = GetComponent<CircleCollider2D>();
        SetColl2D(circleColl);

        //// MainGauge
        InitializeMainGauge();
        MainGauge.transform.localPosition += new Vector3(0, -0.065f, 0);
        MainGauge.GaugeColor = Color.yellow;
        MainGauge.gameObject.layer = lobbyLayer;

        SetStaminaGauge();

        ////// LockObj
        GameObject lockObjPrefab = App.Instance.UIElements.LockObj;
        lockObj = GameObject.Instantiate(lockObjPrefab);
        lockObj.transform.SetParent(transform);
        lockObj.transform.localScale = Vector3.one;
        lockObj.transform.localPosition = (new Vector2(-0.1f, 0.065f));
        // The lock icon starts out matching the saved lock flag.
        lockObj.SetActive(SelfData.IsLock);


        sortGroup = GetComponentInChildren<UnityEngine.Rendering.SortingGroup>();
        // The scene's own sorting layer is saved here so ResetSortLayer can restore it after a
        // pick has moved the beast to the UI layer.
        sortDefaultLayer = sortGroup.sortingLayerName;
        sortGroup.sortingOrder = 1;

        Transform[] children = GetComponentsInChildren<Transform>();

        // Every child named Pivot is assigned in turn, so the last match wins. Pivot stays unset
        // if there is none.
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i].name == "Pivot")
            {
                Pivot = children[i];
            }
        }

        CalculateHeight();
        ////// Coll setting
        circleColl.offset += new Vector2(0, 0.1f);
        circleColl.radius = height * 0.9f;
        // Subtracted from each touch's world y in the mouse handlers, which shifts the drag
        // reference down by this amount.
        touchAdjust = circleColl.offset.y * sizeConst * 0.75f;

        gameObject.layer = lobbyLayer;
        ChangeBeastLayer(gameObject.transform, lobbyLayer);
        FindSpriteRenders(gameObject.transform);
        ChangeBeastMaterial(App.Instance.BeastElements.LobbyMaterial);
        SetSpriteColor(Color.gray);
        isBookSpirit = false;

        createBeastLobbyStates(startState);
    }

    public void InitializeBookBeast()
    {
        Animator = GetComponent<Animator>();

        Animator.enabled = false;

        var rdBodyComponent = GetComponent<Rigidbody2D>();
        Destroy(rdBodyComponent);

        sortGroup = GetComponentInChildren<UnityEngine.Rendering.SortingGroup>();

        SetSortLayerToUI();
        sortGroup.sortingOrder = -1;

        Transform[] children = GetComponentsInChildren<Transform>();

        for (int i = 0; i < children.Length; i++)
        {
            if (children[i].name == "Pivot")
            {
                Pivot = children[i];
            }
        }

        circleColl = GetComponent<CircleCollider2D>();
        // Unity's OnMouse callbacks need a collider, so removing it stops this beast from
        // receiving touches.
        Destroy(circleColl);

        gameObject.layer = lobbyLayer;
        ChangeBeastLayer(gameObject.transform, lobbyLayer);
        FindSpriteRenders(gameObject.transform);
        ChangeBeastMaterial(App.Instance.BeastElements.LobbyMaterial);
        SetSpriteColor(Color.gray);
        isBookSpirit = true;
    }

    public void RecoveryStamina()
    {
        // A beast that is full or in the battle team gains nothing. Otherwise it gains the per-ID
        // lobby amount, and the gauge is refreshed.
        if (IsFullStamina)
            return;
        if (SelfData.IsBattleMember)
            return;

        float _sta = GameHost.GameDB.GetBeastLobbyRecovery(ID);
        SelfData.Stamina += _sta;
        SetStaminaGauge();
    }

    public void RecoveryFullStamina()
    {
        SelfData.Stamina = GameHost.GameDB.GetBeastMaxStamina(ID);
        SetStaminaGauge();
    }

    private void CalculateHeight()
    {
        height = .36f;
    }

    private void ChangeBeastMaterial(Material mat)
    {
        for (int i = 0; i < SpriteRenderers.Count; i++)
        {
            // Sprites named BottomShadow keep their own material.
            if (SpriteRenderers[i].gameObject.name != "BottomShadow")
                SpriteRenderers[i].sharedMaterial = mat;
        }
    }

    private void ChangeBeastLayer(Transform target, int layer)
    {
        // The true argument includes inactive children. Every descendant except target itself gets
        // the layer.
        Transform[] children = target.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < children.Length; i++)
        {
            if (target == children[i])
                continue;
            children[i].gameObject.layer = layer;
            ChangeBeastLayer(children[i], layer);
        }
    }

    private void createBeastLobbyStates(ePawnState startState)
    {
        // Registers six lobby states, then InitializeState starts in startState.
        StateList.Add(ePawnState.Lobby_Idle, new BeastStateLobby_Idle(this));
        StateList.Add(ePawnState.Lobby_Spawn, new BeastStateLobby_Spawn(this));
        StateList.Add(ePawnState.Lobby_Stroll, new BeastStateLobby_Stroll(this));
        StateList.Add(ePawnState.Lobby_OutFence, new BeastStateLobby_OutFence(this));
        StateList.Add(ePawnState.Lobby_Picked, new BeastStateLobby_Picked(this));
        StateList.Add(ePawnState.Lobby_Paused, new BeastStateLobby_Paused(this));

        InitializeState(startState);
    }

    public void SetSortLayerToUI()
    {
        sortGroup.sortingLayerName = "UI";
        // While picked, the beast draws on the UI layer with order 10. ResetSortLayer puts back
        // the saved layer with order 1.
        sortGroup.sortingOrder = 10;
    }

    public void ResetSortLayer()
    {
        sortGroup.sortingLayerName = sortDefaultLayer;
        sortGroup.sortingOrder = 1;
    }

    public void DropOnLobby()
    {
        ResetSortLayer();
        SetCurrentState(ePawnState.Lobby_Idle);
    }

    public override void OnStepLand(float posX)
    {
        // Landing on a step sets IsHoldMoving, and OnStepDepart clears it again.
        IsHoldMoving = true;
    }

    public override void OnStepDepart()
    {
        IsHoldMoving = false;
    }

    public override void SetSpriteColor(Color _color)
    {
        for (int i = 0; i < SpriteRenderers.Count; i++)
        {
            SpriteRenderers[i].color = _color;
        }
    }

    public void SetBeastSize(float size)
    {
        transform.localScale = Vector3.one * size;
        // The gauge's local scale offsets the beast's scale. For example, size 0.5 gives the gauge
        // 1/0.5*2 = 4 locally, which is 2 in world terms.
        MainGauge.transform.localScale = Vector3.one * (1 / size) * 2;
    }

    public void SetLobbyGrid()
    {
        var pos = transform.position;
        int x = GameHost.Bind.Lobby.GetGridXFromPos(pos.x);
        int y = GameHost.Bind.Lobby.GetGridYFromPos(pos.y);
        SelfData.SetGrid(x, y);
    }

    public void SetMoveState(bool isMove)
    {
        // Skipped while the object is inactive or the animator has no bound playable graph.
        if (gameObject.activeInHierarchy && Animator.hasBoundPlayables)
            Animator.SetBool("IsMove", isMove);
    }

    private void OnEnable()
    {
        if (null == Animator)
            return;

        // Re-enabling sets IsMove again from the current state, true only in Lobby_Stroll.
        if (CurrentState == ePawnState.Lobby_Stroll)
            SetMoveState(true);
        else
            SetMoveState(false);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (isBookSpirit)
            return;

        if (pauseStatus)
        {
            // Pausing the app sends the beast to Lobby_Paused, and resuming sends it to
            // Lobby_Idle.
            SetCurrentState(ePawnState.Lobby_Paused);
        }
        else
        {
            SetCurrentState(ePawnState.Lobby_Idle);
        }
    }

    private void OnMouseDown()
    {
        // The lobby-wide click flag is cleared again in OnMouseUp.
        GameHost.LobbyRuler.IsOnClickBeast = true;

        Vector3 mousePos = LobbyCamera.ScreenToWorldPoint(Input.mousePosition);
        firstTouchPos = mousePos;
        firstTouchPos.y -= touchAdjust;
        IsDrag = false;
        // Touch time, drag and hold-lock flags start fresh on every press.
        TouchTime = 0;
        firstTouched = true;
        touchForLock = false;

        SetSortLayerToUI();

        GameHost.Bind.RequestNoTouchGuide(UINoneTouchGuide.Requestor.Beast);

        SetCurrentState(ePawnState.Lobby_Picked);
    }

    private void OnMouseDrag()
    {
        if (!firstTouched)
            return;
		if (touchForLock)
			return;

		Vector3 mousePos = LobbyCamera.ScreenToWorldPoint ( Input.mousePosition );
        mousePos.y -= touchAdjust;

        var delta = mousePos - currentTouchWorldPos;
        var deltaSpeed = delta.magnitude;
        currentTouchWorldPos = mousePos;

        if (IsDrag)
        {
            // The beast follows the finger's offset from where the drag began. Its y is capped at
            // topLimit and its z is forced to 0.
            var movingPos = currentTouchWorldPos - dragStartTouchPos;
            movingPos.z = 0;

            var nextPos = dragStartBeastPos + movingPos;
            nextPos.y = nextPos.y >= topLimit ? topLimit : nextPos.y;
            nextPos.z = 0;

            transform.position = nextPos;

            if (deltaSpeed > 0f)
            {
                // 드래그를 멈추면 기준정보를 계속 따라온다.
                float dlerp = Time.unscaledDeltaTime * deltaSpeed * 10f;
                // The lerp factor is frame time times the finger's speed times 10. For example,
                // 0.016 s at 0.5 units gives 0.08 of the gap. As the anchor reaches the touch
                // start, the beast ends up directly under the current touch.
                dragStartBeastPos = Vector3.Lerp(dragStartBeastPos, dragStartTouchPos, dlerp);
            }
        }
        else
        {
			// 락을 걸 수 있는 조건이 되는지 체크.
			// 1. 이동거리 체크
			// 2. 눌려있는 시간 체크
			// 3. 압력 체크

			var movingPos = currentTouchWorldPos - firstTouchPos; // 처음 누른 위치에서 지금 까지 얼마 이동했는지.
			movingPos.z = 0;
			dragedDist = movingPos.magnitude;

			// Moving beyond the threshold switches to dragging, with the start positions taken
			// from this frame.
			if (dragedDist > LockDragThreshold)
			{
				dragStartTouchPos = LobbyCamera.ScreenToWorldPoint(Input.mousePosition);
				dragStartTouchPos.y -= touchAdjust;
				dragStartBeastPos = transform.position;
				IsDrag = true;
				return;
			}

			// Neither lock gesture works until the tutorial has reached the Battle event.
			if(UserProperty.Tutorial < (int)eTutorialEvent.Battle)
				return;

			// A hard press toggles the lock if pressure is over 1, the touch has moved at most
			// 1.25 times the threshold, and pressure is at least 75% of the maximum. Setting
			// IsDrag then sends later events to the drag branch.
			if (Input.touchPressureSupported && Input.GetTouch(0).pressure > 1f && dragedDist <= LockDragThreshold * 1.25f)
			{
				var maxPressure = Input.GetTouch (0).maximumPossiblePressure;
				if (Input.GetTouch (0).pressure >=  maxPressure * 0.75f)
				{
					onLock();
					displayLockInfo();
					IsDrag = true;
					return;
				}
            }

            // The hold timer grows until it reaches 1 s. The next drag event after that toggles
            // the lock and sets touchForLock.
            if (TouchTime < 1f)
            {
                TouchTime += Time.unscaledDeltaTime;
            }
            else if (TouchTime >= 1f)
            {
                onLock();
                displayLockInfo();
				touchForLock = true;
            }
		}
    }

    private void OnMouseUp()
    {
        if (!firstTouched)
            return;
        GameHost.LobbyRuler.IsOnClickBeast = false;

        firstTouched = false;
		touchForLock = false;
		dragedDist = 0f;

		// The battle slot decides where the released beast goes.
		GameHost.LobbyRuler.BattleSlot.CheckBeastDropAction(this);
	}

	/// <summary>
	/// Displays the lock info with FX.
	/// </summary>
	private void displayLockInfo()
    {
        // Pops the lock or unlock FX at the beast's position and sets the icon. DisplayLockInfo
        // below only sets the icon.
        if (SelfData.IsLock)
        {
            GameHost.BeastLockFXPool.PopObj(transform.position);
            lockObj.SetActive(true);
        }
        else
        {
            GameHost.BeastUnlockFXPool.PopObj(transform.position);
            lockObj.SetActive(false);
        }
    }
    
    /// <summary>
    /// Displays the lock info.
    /// this method control only lock object visibility.
    /// </summary>
    public void DisplayLockInfo()
    {
        if (SelfData.IsLock)
        {
            lockObj.SetActive(true);
        }
        else
        {
            lockObj.SetActive(false);
        }
    }

    private void onLock()
    {
        // Flips the saved lock flag and plays the matching lock or unlock sound.
        SelfData.IsLock = !SelfData.IsLock;
        if (SelfData.IsLock)
        {
            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BeastLock");
        }
        else
        {
            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BeastUnlock");
        }
    }
}
